using System;
using UnityEngine;

/// <summary>
/// A displayed thing in design-pixel space (world x,y are design-screen pixels; lower z is in front).
/// visible switches the renderers and colliders of the element and its children, so a hidden element
/// is neither drawn nor hit by App's mouse ray, while its updates, timers and actions go on. opacity is
/// the alpha of the element's renderers; children multiply it with their own, unless they set
/// ignoreParentOpacity. cursor is pushed on App's cursor stack while the mouse is over the element.
/// </summary>
public class GameElement : MouseResponder
{
	private const float DefaultFadeTime = 0.5f;

	private bool m_visible = true;
	private float m_opacity = 1;
	private Cursor.Type m_cursor = Cursor.Type.Default;
	private bool m_cursorPushed = false;
	private Actions.Action m_fadeAction;

	/// <summary>
	/// The parent element, held weakly (JournalPage sets it).
	/// </summary>
	public WeakReference m_parent
	{
		get;
		set;
	}

	/// <summary>
	/// Keeps this element's alpha its own when an ancestor fades.
	/// </summary>
	public bool ignoreParentOpacity
	{
		get;
		set;
	}

	/// <summary>
	/// The ActionManager on this object, added on first use.
	/// </summary>
	public Actions.ActionManager actionManager
	{
		get { return transform.GetActionManager(); }
	}

	#region Position

	/// <summary>
	/// Local x,y (z is kept).
	/// </summary>
	public Vector2 pos
	{
		get { return transform.localPosition; }
		set { transform.localPosition = new Vector3(value.x, value.y, transform.localPosition.z); }
	}

	/// <summary>
	/// World x,y, that is design-screen pixels (z is kept).
	/// </summary>
	public Vector2 globalPos
	{
		get { return transform.position; }
		set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
	}

	public float x
	{
		get { return transform.localPosition.x; }
		set { transform.localPosition = new Vector3(value, transform.localPosition.y, transform.localPosition.z); }
	}

	public float y
	{
		get { return transform.localPosition.y; }
		set { transform.localPosition = new Vector3(transform.localPosition.x, value, transform.localPosition.z); }
	}

	public float z
	{
		get { return transform.localPosition.z; }
		set { transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, value); }
	}

	/// <summary>
	/// Local x,y scale (z is kept).
	/// </summary>
	public Vector2 scale
	{
		get { return transform.localScale; }
		set { transform.localScale = new Vector3(value.x, value.y, transform.localScale.z); }
	}

	/// <summary>
	/// Reparents keeping the world position.
	/// </summary>
	public void AttachTo(GameObject parent)
	{
		transform.parent = parent.transform;
	}

	public void AttachTo(Component parent)
	{
		AttachTo(parent.gameObject);
	}

	/// <summary>
	/// Moves to the scene root, keeping the world position.
	/// </summary>
	public void Detach()
	{
		transform.parent = null;
	}

	#endregion

	#region Visibility

	public bool visible
	{
		get { return m_visible; }
		set
		{
			m_visible = value;
			// A child shown under a hidden ancestor stays undrawn until the ancestor shows.
			if (!value || AncestorsVisible())
			{
				ApplyVisibility(transform, value);
			}
		}
	}

	public void Show()
	{
		visible = true;
	}

	public void Hide()
	{
		visible = false;
	}

	private bool AncestorsVisible()
	{
		for (Transform t = transform.parent; t != null; t = t.parent)
		{
			GameElement element = t.GetComponent<GameElement>();
			if (element != null && !element.m_visible)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Switches renderers and colliders of t and its subtree; when showing, subtrees of elements that are
	/// hidden on their own stay hidden.
	/// </summary>
	private static void ApplyVisibility(Transform t, bool show)
	{
		foreach (Renderer r in t.GetComponents<Renderer>())
		{
			r.enabled = show;
		}
		foreach (Collider c in t.GetComponents<Collider>())
		{
			c.enabled = show;
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			GameElement element = child.GetComponent<GameElement>();
			if (show && element != null && !element.m_visible)
			{
				continue;
			}
			ApplyVisibility(child, show);
		}
	}

	#endregion

	#region Opacity

	public float opacity
	{
		get { return m_opacity; }
		set
		{
			m_opacity = value;
			ApplyOpacity();
		}
	}

	/// <summary>
	/// Product of the opacities of the elements from t up to the root, stopping after one that ignores
	/// its parents' opacity.
	/// </summary>
	protected static float EffectiveOpacity(Transform t)
	{
		float alpha = 1;
		for (; t != null; t = t.parent)
		{
			GameElement element = t.GetComponent<GameElement>();
			if (element != null)
			{
				alpha *= element.m_opacity;
				if (element.ignoreParentOpacity)
				{
					break;
				}
			}
		}
		return alpha;
	}

	/// <summary>
	/// Sets the alpha of every renderer in the subtree: sprites combine it with their colour, other
	/// renderers (text) get it as their material colour's alpha.
	/// </summary>
	protected void ApplyOpacity()
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
		{
			float alpha = EffectiveOpacity(r.transform);
			SpriteBase sprite = r.GetComponent<SpriteBase>();
			if (sprite != null)
			{
				sprite.ApplyColor(alpha);
			}
			else if (r.sharedMaterial != null)
			{
				Material material = r.material;
				Color c = material.color;
				c.a = alpha;
				material.color = c;
			}
		}
	}

	/// <summary>
	/// Fades from the current opacity to 1.
	/// </summary>
	public void FadeIn()
	{
		FadeIn(1);
	}

	public virtual void FadeIn(float to)
	{
		FadeIn(to, DefaultFadeTime);
	}

	public virtual void FadeIn(float to, float time)
	{
		RunFade(Actions.FadeTo.Create(time, to));
	}

	public virtual void FadeOut()
	{
		FadeOut(DefaultFadeTime);
	}

	public virtual void FadeOut(float time)
	{
		RunFade(Actions.FadeTo.Create(time, 0));
	}

	public void FadeOutAndHide()
	{
		RunFade(Actions.Sequence.Create(Actions.FadeTo.Create(DefaultFadeTime, 0), Actions.CallFunc.Create(Hide)));
	}

	/// <summary>
	/// A new fade replaces the one still running, so a late FadeOutAndHide cannot hide a re-shown element.
	/// </summary>
	private void RunFade(Actions.Action fade)
	{
		Actions.ActionManager manager = actionManager;
		if (m_fadeAction != null)
		{
			manager.RemoveAction(m_fadeAction);
		}
		m_fadeAction = fade;
		manager.RunAction(fade);
	}

	#endregion

	#region Children

	/// <summary>
	/// The first component T on a descendant named name, or null.
	/// </summary>
	public T GetObject<T>(string name, bool includeInactive = false) where T : Component
	{
		foreach (T item in GetComponentsInChildren<T>(includeInactive))
		{
			if (item.name == name && item.gameObject != gameObject)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// The component T of the descendant named name, or null.
	/// </summary>
	public T GetComponentInChild<T>(string name) where T : Component
	{
		Transform child = ComponentExtensions.FindChild(transform, name, true);
		return child != null ? child.GetComponent<T>() : null;
	}

	#endregion

	#region Mouse

	/// <summary>
	/// The cursor shown while the mouse is over this element.
	/// </summary>
	public Cursor.Type cursor
	{
		get { return m_cursor; }
		set
		{
			m_cursor = value;
			if (m_cursorPushed)
			{
				App.PopCursor();
				App.PushCursor(m_cursor);
			}
		}
	}

	public override void MouseEntered(Vector2 p)
	{
		if (!frozen && !m_cursorPushed)
		{
			App.PushCursor(m_cursor);
			m_cursorPushed = true;
		}
		base.MouseEntered(p);
	}

	public override void MouseLeft(Vector2 p)
	{
		base.MouseLeft(p);
		if (m_cursorPushed)
		{
			m_cursorPushed = false;
			App.PopCursor();
		}
	}

	#endregion
}
