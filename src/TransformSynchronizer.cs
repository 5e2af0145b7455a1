using UnityEngine;

/// <summary>
/// Makes an object follow another one on screen: while SyncPosition2D is on and Parent is set,
/// each LateUpdate copies Parent's world x and y to this object (its own z stays). IngamePanel
/// uses it to keep the hint circle on an animated target.
/// </summary>
public class TransformSynchronizer : MonoBehaviour
{
	private GameObject m_parent;
	private bool m_syncPosition2D;

	public GameObject Parent
	{
		get { return m_parent; }
		set { m_parent = value; }
	}

	public bool SyncPosition2D
	{
		get { return m_syncPosition2D; }
		set { m_syncPosition2D = value; }
	}

	private void LateUpdate()
	{
		if (!m_syncPosition2D || m_parent == null)
		{
			return;
		}
		Vector3 position = transform.position;
		position.x = m_parent.transform.position.x;
		position.y = m_parent.transform.position.y;
		transform.position = position;
	}
}
