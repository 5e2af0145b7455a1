// Stand-in for UnityEngine.TouchPhase: the stage of a finger touch.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
	}
}
