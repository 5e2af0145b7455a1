using UnityEngine;

/// <summary>
/// An invisible clickable area: a GameElement whose collider (usually a BoxCollider) takes the mouse.
/// Raises onMouseMoved while the mouse moves over it.
/// </summary>
public class ActiveZone : GameElement
{
	public Action<MouseResponder, Vector2> onMouseMoved;

	public override void MouseMoved(Vector2 p)
	{
		base.MouseMoved(p);
		if (!frozen && onMouseMoved != null)
		{
			onMouseMoved(this, p);
		}
	}
}
