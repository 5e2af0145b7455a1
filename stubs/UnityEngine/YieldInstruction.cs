// Stand-in for UnityEngine.YieldInstruction: the base of what a coroutine can yield to wait.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
