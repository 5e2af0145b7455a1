using UnityEngine;

/// <summary>
/// Scroll limits of a scene that is wider or taller than the screen: how far it may move past
/// each screen edge (frontiers, in design pixels). Sleep/WakeUp suspend and resume it while
/// IngamePanel moves the scene itself (hint scrolling), which saves and restores the frontiers
/// around that move.
/// </summary>
public class ScrolledView : MonoBehaviour
{
	private float m_leftFrontier;
	private float m_rightFrontier;
	private float m_upFrontier;
	private float m_downFrontier;
	private bool m_sleeping;

	public float leftFrontier
	{
		get { return m_leftFrontier; }
		set { m_leftFrontier = value; }
	}

	public float rightFrontier
	{
		get { return m_rightFrontier; }
		set { m_rightFrontier = value; }
	}

	public float upFrontier
	{
		get { return m_upFrontier; }
		set { m_upFrontier = value; }
	}

	public float downFrontier
	{
		get { return m_downFrontier; }
		set { m_downFrontier = value; }
	}

	public bool isSleeping
	{
		get { return m_sleeping; }
	}

	public void Sleep()
	{
		m_sleeping = true;
	}

	public void WakeUp()
	{
		m_sleeping = false;
	}
}
