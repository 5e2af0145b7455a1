using UnityEngine;

/// <summary>
/// Base of the panels that exist once (InventoryPanel, MinigamePanel, HiddenObjectPanel,
/// TimerScale): T is the panel class itself. The instance registers itself in Awake; the static
/// Show/Hide/visible work on it and do nothing while there is none. Panels change what showing and
/// hiding does by overriding ShowThis/HideThis.
/// </summary>
public class GenericPanel<T> : GameElement where T : GenericPanel<T>
{
	protected static T s_instance;

	public static T instance
	{
		get { return s_instance; }
	}

	public new static bool visible
	{
		get { return s_instance != null && ((GameElement)s_instance).visible; }
	}

	public new static void Show()
	{
		if (s_instance != null)
		{
			s_instance.ShowThis();
		}
	}

	public new static void Hide()
	{
		if (s_instance != null)
		{
			s_instance.HideThis();
		}
	}

	public override void Awake()
	{
		s_instance = this as T;
		base.Awake();
	}

	public virtual void ShowThis()
	{
		base.Show();
	}

	public virtual void HideThis()
	{
		base.Hide();
	}
}
