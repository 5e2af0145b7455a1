using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A component that takes mouse events. App sends them to the responder whose collider is frontmost
/// under the mouse (see App._UpdateMouse): MouseEntered/MouseLeft/MouseMoved, the button downs and ups,
/// and the pinch zoom. A click is a left up on the responder that also got the left down. Frozen
/// responders raise nothing.
/// </summary>
public class MouseResponder : MonoBehaviourEx
{
	public System.Action<MouseResponder> onMouseEnter;
	public System.Action<MouseResponder> onMouseLeave;
	public System.Action<MouseResponder> onMouseDown;
	public System.Action<MouseResponder> onMouseUp;
	public System.Action<MouseResponder> onMouseClick;

	private bool m_leftPressed = false;
	private Dictionary<string, object> m_userInfo;

	/// <summary>
	/// App skips a responder that ignores the mouse, and the ray goes on to what is behind it.
	/// </summary>
	public bool ignoreMouse
	{
		get;
		set;
	}

	public bool mouseOver
	{
		get;
		private set;
	}

	/// <summary>
	/// Free per-object data for game code (for example the find task of a hidden-object item).
	/// </summary>
	public Dictionary<string, object> userInfo
	{
		get
		{
			if (m_userInfo == null)
			{
				m_userInfo = new Dictionary<string, object>();
			}
			return m_userInfo;
		}
	}

	/// <summary>
	/// Asked for each ray hit on this responder's collider; false lets the ray pass through.
	/// </summary>
	public bool HitTest(RaycastHit hit)
	{
		return true;
	}

	public virtual void MouseEntered(Vector2 p)
	{
		mouseOver = true;
		if (!frozen && onMouseEnter != null)
		{
			onMouseEnter(this);
		}
	}

	public virtual void MouseLeft(Vector2 p)
	{
		mouseOver = false;
		m_leftPressed = false;
		if (!frozen && onMouseLeave != null)
		{
			onMouseLeave(this);
		}
	}

	public virtual void MouseMoved(Vector2 p)
	{
	}

	public virtual void LeftMouseDown(Vector2 p)
	{
		if (frozen)
		{
			return;
		}
		m_leftPressed = true;
		if (onMouseDown != null)
		{
			onMouseDown(this);
		}
	}

	public virtual void LeftMouseUp(Vector2 p)
	{
		bool click = m_leftPressed;
		m_leftPressed = false;
		if (frozen)
		{
			return;
		}
		if (onMouseUp != null)
		{
			onMouseUp(this);
		}
		if (click)
		{
			MouseClicked();
		}
	}

	/// <summary>
	/// A left down and up on this responder; raises onMouseClick.
	/// </summary>
	protected virtual void MouseClicked()
	{
		if (onMouseClick != null)
		{
			onMouseClick(this);
		}
	}

	public virtual void RightMouseDown(Vector2 p)
	{
	}

	public virtual void RightMouseUp(Vector2 p)
	{
	}

	/// <summary>
	/// Start of a two-finger pinch over this responder (touch screens only).
	/// </summary>
	public void BegamZoom()
	{
	}

	public void Zoom(float factor)
	{
	}
}
