// Stand-in for UnityEngine.AsyncOperation: the handle of an asynchronous level load. The game does not wait on it.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
	}
}
