using UnityEngine;

/// <summary>
/// Zoom state of a scene the player can zoom into (scale above 1). Lock/Unlock hold the player's
/// pinch zoom while IngamePanel scrolls the scene for a hint; there is no pinch on the desktop, so
/// they have nothing to hold. ZoomToMinScale scales the scene back to 1 over the given time and
/// returns that time, so the caller can wait for it.
/// </summary>
public class ZoomedScreen : MonoBehaviour
{
	public void Lock()
	{
	}

	public void Unlock()
	{
	}

	public float ZoomToMinScale(float time)
	{
		transform.GetActionManager().RunAction(Actions.ScaleTo.Create(time, 1.0f));
		return time;
	}
}
