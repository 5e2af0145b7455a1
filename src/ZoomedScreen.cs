using UnityEngine;

/// <summary>
/// Zoom state of a scene the player can zoom into (scale above 1). Lock/Unlock hold the zoom
/// while IngamePanel scrolls the scene for a hint; ZoomToMinScale scales the scene back to 1
/// over the given time and returns that time, so the caller can wait for it.
/// </summary>
public class ZoomedScreen : MonoBehaviour
{
	private bool m_locked;

	public void Lock()
	{
		m_locked = true;
	}

	public void Unlock()
	{
		m_locked = false;
	}

	public float ZoomToMinScale(float time)
	{
		Actions.ActionManager actionManager = GetComponent<Actions.ActionManager>();
		if (actionManager == null)
		{
			actionManager = gameObject.AddComponent<Actions.ActionManager>();
		}
		actionManager.RunAction(Actions.ScaleTo.Create(time, 1.0f));
		return time;
	}
}
