// Stand-in for UnityEngine.Texture2D: a texture with a real pixel array. SetPixel works on it, ReadPixels copies the
// (black) screen into it; LoadImage reads a PNG or JPEG image and EncodeToPNG writes a PNG file's bytes, both through
// System.Drawing (libgdiplus under Mono).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		// Row 0 is the bottom row, as in Unity.
		Color32[] m_pixels;

		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.format = format;
			Allocate(width, height);
		}

		void Allocate(int w, int h)
		{
			width = w;
			height = h;
			m_pixels = new Color32[Math.Max(w, 0) * Math.Max(h, 0)];
		}

		bool HasAlpha
		{
			get { return format != TextureFormat.RGB24; }
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= width || y >= height)
			{
				return;
			}
			Color32 c = color;
			if (!HasAlpha)
			{
				c.a = 255;
			}
			m_pixels[y * width + x] = c;
		}

		// Pixels are used as they are set, so there is nothing to upload.
		public void Apply()
		{
		}

		// Copies the source rectangle of the active render target (the screen when none) to destX, destY. Nothing is
		// drawn in the stand-in and cameras clear to black, so the copied pixels are opaque black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int w = (int)source.width;
			int h = (int)source.height;
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					SetPixel(destX + x, destY + y, new Color(0f, 0f, 0f, 1f));
				}
			}
		}

		// Reads a PNG or JPEG image into the texture, resized to it. Returns false, leaving the texture as it was, for
		// data that is no image.
		public bool LoadImage(byte[] data)
		{
			Bitmap bitmap;
			int w;
			int h;
			// Under Mono a bitmap of bad data may fail only when its size is read.
			try
			{
				bitmap = new Bitmap(new MemoryStream(data));
				w = bitmap.Width;
				h = bitmap.Height;
			}
			catch (ArgumentException)
			{
				return false;
			}
			using (bitmap)
			{
				Allocate(w, h);
				byte[] bgra = new byte[width * height * 4];
				BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				for (int row = 0; row < height; row++)
				{
					Marshal.Copy(bits.Scan0 + row * bits.Stride, bgra, row * width * 4, width * 4);
				}
				bitmap.UnlockBits(bits);
				for (int row = 0; row < height; row++)
				{
					int y = height - 1 - row;
					for (int x = 0; x < width; x++)
					{
						int o = (row * width + x) * 4;
						m_pixels[y * width + x] = new Color32(bgra[o + 2], bgra[o + 1], bgra[o], HasAlpha ? bgra[o + 3] : (byte)255);
					}
				}
			}
			return true;
		}

		// A PNG file of the pixels: RGB for RGB24 textures, RGBA otherwise.
		public byte[] EncodeToPNG()
		{
			byte[] bgra = new byte[width * height * 4];
			for (int row = 0; row < height; row++)
			{
				int y = height - 1 - row;
				for (int x = 0; x < width; x++)
				{
					Color32 c = m_pixels[y * width + x];
					int o = (row * width + x) * 4;
					bgra[o] = c.b;
					bgra[o + 1] = c.g;
					bgra[o + 2] = c.r;
					bgra[o + 3] = HasAlpha ? c.a : (byte)255;
				}
			}
			using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
			{
				BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
				for (int row = 0; row < height; row++)
				{
					Marshal.Copy(bgra, row * width * 4, bits.Scan0 + row * bits.Stride, width * 4);
				}
				bitmap.UnlockBits(bits);
				using (MemoryStream png = new MemoryStream())
				{
					if (HasAlpha)
					{
						bitmap.Save(png, ImageFormat.Png);
					}
					else
					{
						using (Bitmap rgb = bitmap.Clone(new Rectangle(0, 0, width, height), PixelFormat.Format24bppRgb))
						{
							rgb.Save(png, ImageFormat.Png);
						}
					}
					return png.ToArray();
				}
			}
		}
	}
}
