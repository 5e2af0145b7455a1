// Stand-in for UnityEngine.Texture: an image's size and wrap mode. Nothing is drawn; a texture made with no
// size (a placeholder for art that has no file) is 1x1. The stand-in's own code sets the size through the internal setters.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		int m_width = 1;
		int m_height = 1;

		public int width
		{
			get { return m_width; }
			internal set { m_width = value; }
		}

		public int height
		{
			get { return m_height; }
			internal set { m_height = value; }
		}

		public TextureWrapMode wrapMode { get; set; }

		// There is no graphics device, so no native texture either.
		public IntPtr GetNativeTexturePtr()
		{
			return IntPtr.Zero;
		}
	}
}
