// Stand-in for UnityEngine.SystemInfo: facts about the machine. There is no graphics device.
namespace UnityEngine
{
	public static class SystemInfo
	{
		// Not "Direct3D ..." or "OpenGL ...": the game's device checks (ZoomScene's half-texel offset for Direct3D) do not apply.
		public static string graphicsDeviceVersion
		{
			get { return "Stand-in"; }
		}

	}
}
