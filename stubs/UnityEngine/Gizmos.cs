// Stand-in for UnityEngine.Gizmos: editor debug drawing. Nothing is drawn; color keeps its value.
namespace UnityEngine
{
	public static class Gizmos
	{
		static Color s_color = Color.white;

		public static Color color
		{
			get { return s_color; }
			set { s_color = value; }
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}
	}
}
