using UnityEngine;

/// <summary>
/// Scroll limits of a scene that is wider or taller than the screen: how far it may move past
/// each screen edge (frontiers, in design pixels). Sleep/WakeUp suspend and resume it while
/// IngamePanel moves the scene itself (hint scrolling), which saves and restores the frontiers
/// around that move.
/// </summary>
public class ScrolledView : MonoBehaviour
{
	public float leftFrontier
	{
		get;
		set;
	}

	public float rightFrontier
	{
		get;
		set;
	}

	public float upFrontier
	{
		get;
		set;
	}

	public float downFrontier
	{
		get;
		set;
	}

	public bool isSleeping
	{
		get;
		private set;
	}

	public void Sleep()
	{
		isSleeping = true;
	}

	public void WakeUp()
	{
		isSleeping = false;
	}
}
