// Stand-in for UnityEngine.RenderTexture: an offscreen camera target of a given size; nothing is drawn into it.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		// The target that ReadPixels reads from; null means the screen.
		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth)
		{
		}

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		// Nothing ever draws into it, so it never holds a picture.
		public bool IsCreated()
		{
			return false;
		}

		// Frees the target's memory on the graphics card; there is none here.
		public void Release()
		{
		}
	}
}
