// Stand-in for Unity's Texture, Texture2D, RenderTexture and Sprite: sizes and a CPU-side pixel array;
// LoadImage reads only the PNG/JPEG size header (pixels stay blank), nothing is uploaded or drawn.
using System;

namespace UnityEngine
{
	public enum TextureFormat { RGBA32 = 4 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum FilterMode { Point = 0, Bilinear = 1 }

	public class Texture : Object
	{
		internal int m_width, m_height;

		public int width => m_width;
		public int height => m_height;
		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

		// No GPU: the handle given to native code is the object's instance id.
		public int GetNativeTextureID() => GetInstanceID();
	}

	public class Texture2D : Texture
	{
		Color[] m_pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_width = Math.Max(1, width);
			m_height = Math.Max(1, height);
		}

		int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Clamp)
			{
				x = Mathf.Clamp(x, 0, m_width - 1); y = Mathf.Clamp(y, 0, m_height - 1);
			}
			else
			{
				x = ((x % m_width) + m_width) % m_width; y = ((y % m_height) + m_height) % m_height;
			}
			return y * m_width + x;
		}

		// Pixels are allocated on first write; until then every pixel is clear.
		public Color GetPixel(int x, int y) => m_pixels == null ? Color.clear : m_pixels[Index(x, y)];
		public void SetPixel(int x, int y, Color c)
		{
			if (x < 0 || y < 0 || x >= m_width || y >= m_height) return;
			if (m_pixels == null) m_pixels = new Color[m_width * m_height];
			m_pixels[y * m_width + x] = c;
		}
		public void Apply() { }

		// For WWW's LoadImageIntoTexture: takes the size from a PNG (IHDR) or JPEG (SOFn) header; the pixels are left blank.
		internal bool LoadImage(byte[] data)
		{
			int w, h;
			if (!ImageSize(data, out w, out h)) return false;
			m_width = w; m_height = h;
			m_pixels = null;
			return true;
		}

		static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null || d.Length < 24) return false;
			if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return w > 0 && h > 0;
			}
			if (d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF) { i++; continue; }
					byte m = d[i + 1];
					if (m == 0xFF) { i++; continue; }
					if (m == 0xD8 || m == 0x01 || (m >= 0xD0 && m <= 0xD7)) { i += 2; continue; }
					int len = (d[i + 2] << 8) | d[i + 3];
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
					{
						h = (d[i + 5] << 8) | d[i + 6];
						w = (d[i + 7] << 8) | d[i + 8];
						return w > 0 && h > 0;
					}
					i += 2 + len;
				}
			}
			return false;
		}
	}

	public class RenderTexture : Texture
	{
	}

	// Unity's sprite: a rectangle of a texture; callers only hand it around. (002 has a global class Sprite of its own.)
	public class Sprite : Object
	{
	}
}
