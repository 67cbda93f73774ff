// Stand-in for the engine's scripting API: Texture, Texture2D (pixels kept, real PNG out), RenderTexture.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGBA32 = 4, ARGB32 = 5 }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		Color32[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true)
		{
		}

		/// <summary>
		/// Format and mipmap are ignored in this stub; Unity honours both.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			Resize(width, height);
		}

		internal override Object CloneObject()
		{
			Texture2D t = (Texture2D)base.CloneObject();
			t.pixels = (Color32[])pixels.Clone();
			return t;
		}

		void Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color32[width * height];
		}

		int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Repeat)
			{
				x = (x % width + width) % width;
				y = (y % height + height) % height;
			}
			return Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1);
		}

		public Color GetPixel(int x, int y)
		{
			return pixels[Index(x, y)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			pixels[Index(x, y)] = color;
		}

		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
			float fx = x - x0, fy = y - y0;
			return Color.Lerp(Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx), Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx), fy);
		}

		public Color[] GetPixels()
		{
			return Array.ConvertAll(pixels, p => (Color)p);
		}

		public void SetPixels(Color[] colors)
		{
			pixels = Array.ConvertAll(colors, c => (Color32)c);
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					pixels[(y + j) * width + x + i] = colors[j * blockWidth + i];
		}

		public Color32[] GetPixels32()
		{
			return (Color32[])pixels.Clone();
		}

		public void SetPixels32(Color32[] colors)
		{
			pixels = (Color32[])colors.Clone();
		}

		/// <summary>
		/// Does nothing in this stub, where pixel writes land in the array at once; Unity uploads
		/// the changed pixels to the GPU here.
		/// </summary>
		public void Apply()
		{
		}

		/// <summary>
		/// Leaves the pixels unchanged in this stub; Unity copies the given rectangle of the active
		/// render target into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; x++)
					{
						Color32 c = pixels[y * width + x];
						z.Write(new[] { c.r, c.g, c.b, c.a });
					}
				}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			for (int i = 0; i < 4; i++)
				b[at + i] = (byte)(v >> (24 - 8 * i));
		}

		static void Chunk(MemoryStream png, string type, byte[] data)
		{
			byte[] b = new byte[data.Length + 12];
			BigEndian(b, 0, data.Length);
			for (int i = 0; i < 4; i++)
				b[4 + i] = (byte)type[i];
			data.CopyTo(b, 8);
			BigEndian(b, b.Length - 4, (int)Crc32(b, 4, data.Length + 4));
			png.Write(b);
		}

		static uint[] crcTable;

		internal static uint Crc32(byte[] b, int start, int count)
		{
			if (crcTable == null)
			{
				crcTable = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
					crcTable[n] = c;
				}
			}
			uint crc = 0xFFFFFFFF;
			for (int i = start; i < start + count; i++)
				crc = crcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFF;
		}

		/// <summary>
		/// This stub reads only the width and height from the PNG header and leaves every pixel
		/// zero; Unity decodes the whole image.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			byte[] sig = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (data == null || data.Length < 24 || !data.AsSpan(0, 8).SequenceEqual(sig))
				return false;
			Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTextureFormat format;
		public bool useMipMap;
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
		}

		public bool Create()
		{
			return true;
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
		{
			return new RenderTexture(width, height, depthBuffer, format);
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
		}
	}
}
