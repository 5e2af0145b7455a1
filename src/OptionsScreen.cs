using UnityEngine;

/// <summary>
/// The options screen (level "options"): m_fullScreen switches the window mode (App.SetFullscreen,
/// which keeps it in the current profile's options.fullScreen); m_close saves the profiles and
/// closes. Escape closes too.
/// </summary>
public class OptionsScreen : Screen
{
	[SerializeField]
	CheckBox m_fullScreen;

	[SerializeField]
	Button m_close;

	public override void Start()
	{
		// In front of the screens below it (the screen on top until base.Start pushes this one).
		Screen below = App.screenStack.Top();
		z = below != null ? Mathf.Min(-7000f, below.z - 100f) : -7000f;
		base.Start();

		m_fullScreen.Value = UnityEngine.Screen.fullScreen;
		m_fullScreen.onChange += checkBox => App.SetFullscreen(checkBox.Value);
		m_close.onMouseClick += button => Close();
	}

	public override void DoUpdate(float timeDelta)
	{
		base.DoUpdate(timeDelta);
		if (Input.GetKeyDown(KeyCode.Escape) && m_screenStack != null && m_screenStack.Top() == this)
		{
			Close();
		}
	}

	void Close()
	{
		if (m_screenStack == null)
		{
			return;
		}
		Profiles.Save();
		m_screenStack.Pop(this);
	}
}
