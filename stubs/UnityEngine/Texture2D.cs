// Stand-in for UnityEngine.Texture2D: a texture with a real pixel array. SetPixel works on it, EncodeToPNG
// writes it as a PNG file's bytes, ReadPixels copies the (black) screen into it, and LoadImage takes the size of a
// PNG or JPEG image (its pixels are not decoded: they become opaque white).
using System;
using System.IO;
using System.IO.Compression;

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

		// Reads the size of a PNG or JPEG image and resizes the texture to it, filled with opaque white. Returns false,
		// leaving the texture as it was, for data that is neither.
		public bool LoadImage(byte[] data)
		{
			int w;
			int h;
			if (!ReadPngSize(data, out w, out h) && !ReadJpegSize(data, out w, out h))
			{
				return false;
			}
			Allocate(w, h);
			Color32 white = new Color32(255, 255, 255, 255);
			for (int i = 0; i < m_pixels.Length; i++)
			{
				m_pixels[i] = white;
			}
			return true;
		}

		static bool ReadPngSize(byte[] data, out int w, out int h)
		{
			w = 0;
			h = 0;
			byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (data == null || data.Length < 24)
			{
				return false;
			}
			for (int i = 0; i < signature.Length; i++)
			{
				if (data[i] != signature[i])
				{
					return false;
				}
			}
			// The IHDR chunk comes first: length (4), "IHDR" (4), width (4), height (4), all big-endian.
			w = ReadInt32BE(data, 16);
			h = ReadInt32BE(data, 20);
			return true;
		}

		static bool ReadJpegSize(byte[] data, out int w, out int h)
		{
			w = 0;
			h = 0;
			if (data == null || data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
			{
				return false;
			}
			int pos = 2;
			while (pos + 4 <= data.Length)
			{
				if (data[pos] != 0xFF)
				{
					return false;
				}
				byte marker = data[pos + 1];
				if (marker == 0xFF)
				{
					pos++;
					continue;
				}
				int length = (data[pos + 2] << 8) | data[pos + 3];
				// Start-of-frame markers C0-CF, except DHT (C4), JPG (C8) and DAC (CC), hold the size.
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					if (pos + 9 > data.Length)
					{
						return false;
					}
					h = (data[pos + 5] << 8) | data[pos + 6];
					w = (data[pos + 7] << 8) | data[pos + 8];
					return true;
				}
				pos += 2 + length;
			}
			return false;
		}

		static int ReadInt32BE(byte[] data, int offset)
		{
			return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
		}

		// A PNG file of the pixels: 8-bit RGB for RGB24 textures, RGBA otherwise, rows from the top as PNG wants.
		public byte[] EncodeToPNG()
		{
			int channels = HasAlpha ? 4 : 3;
			int stride = width * channels;
			byte[] raw = new byte[(stride + 1) * height];
			int o = 0;
			for (int row = 0; row < height; row++)
			{
				raw[o++] = 0; // filter type None
				int y = height - 1 - row;
				for (int x = 0; x < width; x++)
				{
					Color32 c = m_pixels[y * width + x];
					raw[o++] = c.r;
					raw[o++] = c.g;
					raw[o++] = c.b;
					if (channels == 4)
					{
						raw[o++] = c.a;
					}
				}
			}

			using (MemoryStream png = new MemoryStream())
			{
				png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);

				byte[] ihdr = new byte[13];
				WriteInt32BE(ihdr, 0, width);
				WriteInt32BE(ihdr, 4, height);
				ihdr[8] = 8; // bit depth
				ihdr[9] = (byte)(channels == 4 ? 6 : 2); // colour type RGBA / RGB
				WriteChunk(png, "IHDR", ihdr);
				WriteChunk(png, "IDAT", ZlibCompress(raw));
				WriteChunk(png, "IEND", new byte[0]);
				return png.ToArray();
			}
		}

		// A zlib stream: header, raw deflate data, Adler-32 of the uncompressed bytes.
		static byte[] ZlibCompress(byte[] data)
		{
			using (MemoryStream output = new MemoryStream())
			{
				output.WriteByte(0x78);
				output.WriteByte(0x9C);
				using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress, true))
				{
					deflate.Write(data, 0, data.Length);
				}
				uint a = 1;
				uint b = 0;
				for (int i = 0; i < data.Length; i++)
				{
					a = (a + data[i]) % 65521;
					b = (b + a) % 65521;
				}
				byte[] adler = new byte[4];
				WriteInt32BE(adler, 0, (int)((b << 16) | a));
				output.Write(adler, 0, 4);
				return output.ToArray();
			}
		}

		static void WriteChunk(Stream stream, string type, byte[] data)
		{
			byte[] header = new byte[8];
			WriteInt32BE(header, 0, data.Length);
			for (int i = 0; i < 4; i++)
			{
				header[4 + i] = (byte)type[i];
			}
			stream.Write(header, 0, 8);
			stream.Write(data, 0, data.Length);

			// The CRC covers the chunk type and data.
			uint crc = 0xFFFFFFFF;
			crc = Crc32(crc, header, 4, 4);
			crc = Crc32(crc, data, 0, data.Length);
			byte[] tail = new byte[4];
			WriteInt32BE(tail, 0, (int)(crc ^ 0xFFFFFFFF));
			stream.Write(tail, 0, 4);
		}

		static uint[] s_crcTable;

		static uint Crc32(uint crc, byte[] data, int offset, int count)
		{
			if (s_crcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
					{
						c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
					}
					table[n] = c;
				}
				s_crcTable = table;
			}
			for (int i = offset; i < offset + count; i++)
			{
				crc = s_crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			}
			return crc;
		}

		static void WriteInt32BE(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}
	}
}
