using UnityEngine;

/// <summary>
/// Keeps what App's last mouse ray hit (App.cs sets rayHits each time it looks for the object
/// under the mouse), for inspection while debugging.
/// </summary>
public class DebugInformer : MonoBehaviour
{
	public RaycastHit[] rayHits
	{
		get { return m_rayHits; }
		set { m_rayHits = value; }
	}

	RaycastHit[] m_rayHits = new RaycastHit[0];
}
