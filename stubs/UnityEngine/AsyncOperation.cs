// Stand-in for UnityEngine.AsyncOperation: the handle of an asynchronous level load; isDone turns true when the
// level has been built (at the start or end of a frame). A coroutine yielding it waits until then.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_isDone;

		public bool isDone { get { return m_isDone; } }
	}
}
