// Stand-in for UnityEngine.GL: low-level graphics. There is no render thread, so plugin events go nowhere.
namespace UnityEngine
{
	public static class GL
	{
		public static void IssuePluginEvent(int eventID)
		{
		}
	}
}
