// Stand-in for UnityEngine.Screen: a 1920x1080 display. SetResolution and fullScreen keep what they are given;
// the desktop resolution (currentResolution) stays 1920x1080.
namespace UnityEngine
{
	public static class Screen
	{
		static int s_width = 1920;
		static int s_height = 1080;

		public static int width { get { return s_width; } }
		public static int height { get { return s_height; } }
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; }

		public static Resolution currentResolution
		{
			get
			{
				Resolution r = new Resolution();
				r.width = 1920;
				r.height = 1080;
				return r;
			}
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_width = width;
			s_height = height;
			fullScreen = fullscreen;
		}

		internal static void Reset()
		{
			SetResolution(1920, 1080, false);
		}
	}
}
