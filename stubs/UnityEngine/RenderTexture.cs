// Stand-in for UnityEngine.RenderTexture: an offscreen camera target. It keeps its size and format; nothing is drawn into it.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		bool m_created;

		// The target that ReadPixels reads from; null means the screen.
		public static RenderTexture active { get; set; }

		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
		}

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default)
		{
		}

		public bool Create()
		{
			m_created = true;
			return true;
		}

		public void Release()
		{
			m_created = false;
		}

		// True after Create (a camera rendering into it creates it) and until Release.
		public bool IsCreated()
		{
			return m_created;
		}
	}
}
