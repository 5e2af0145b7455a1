using UnityEngine;

/// <summary>
/// A clickable sprite with sounds. While disabled, clicks raise onDisabledClick instead of
/// onMouseClick and no sounds play.
/// </summary>
public class Button : Sprite
{
	private bool m_enabled = true;

	public System.Action<MouseResponder> onDisabledClick;

	/// <summary>
	/// Sound played (AudioSystem.PlaySound) on a click, or null for none.
	/// </summary>
	public string MouseClickSound
	{
		get;
		set;
	}

	/// <summary>
	/// Sound played when the mouse comes over the button, or null for none.
	/// </summary>
	public string MouseEnterSound
	{
		get;
		set;
	}

	public static Button Create(string name, Shader shader, Texture texture, Vector2 size)
	{
		return Build<Button>(name, shader, texture, Vector2.zero, size);
	}

	protected bool isEnabled
	{
		get { return m_enabled; }
	}

	/// <summary>
	/// Whether the button takes clicks: setting it calls Enable() or Disable().
	/// </summary>
	public new bool enabled
	{
		get { return m_enabled; }
		set
		{
			if (value)
				Enable();
			else
				Disable();
		}
	}

	public virtual void Enable()
	{
		m_enabled = true;
	}

	public virtual void Disable()
	{
		m_enabled = false;
	}

	public override void MouseEntered(Vector2 p)
	{
		base.MouseEntered(p);
		if (m_enabled && !frozen && !string.IsNullOrEmpty(MouseEnterSound))
		{
			AudioSystem.PlaySound(MouseEnterSound);
		}
	}

	protected override void MouseClicked()
	{
		if (!m_enabled)
		{
			if (onDisabledClick != null)
			{
				onDisabledClick(this);
			}
			return;
		}
		if (!string.IsNullOrEmpty(MouseClickSound))
		{
			AudioSystem.PlaySound(MouseClickSound);
		}
		base.MouseClicked();
	}
}
