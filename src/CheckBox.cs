/// <summary>
/// A button holding a bool: a click flips Value and raises onChange (setting Value from code raises
/// nothing).
/// </summary>
public class CheckBox : Button
{
	public System.Action<CheckBox> onChange;

	public bool Value
	{
		get;
		set;
	}

	protected override void MouseClicked()
	{
		base.MouseClicked();
		if (isEnabled)
		{
			Value = !Value;
			if (onChange != null)
			{
				onChange(this);
			}
		}
	}
}
