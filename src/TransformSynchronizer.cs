using UnityEngine;

/// <summary>
/// Makes an object follow another one on screen: while SyncPosition2D is on and Parent is set,
/// each LateUpdate copies Parent's world x and y to this object (its own z stays). IngamePanel
/// uses it to keep the hint circle on an animated target.
/// </summary>
public class TransformSynchronizer : MonoBehaviour
{
	public GameObject Parent
	{
		get;
		set;
	}

	public bool SyncPosition2D
	{
		get;
		set;
	}

	private void LateUpdate()
	{
		if (!SyncPosition2D || Parent == null)
		{
			return;
		}
		Vector3 position = transform.position;
		position.x = Parent.transform.position.x;
		position.y = Parent.transform.position.y;
		transform.position = position;
	}
}
