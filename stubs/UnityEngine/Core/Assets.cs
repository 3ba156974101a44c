// Part of the stand-in for the Unity engine: asset objects (textures, text assets, fonts, audio clips, GUI skins). They hold their data; nothing is uploaded or drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_width;
		internal int m_height;

		public virtual int width
		{
			get { return m_width; }
		}

		public virtual int height
		{
			get { return m_height; }
		}

		public TextureWrapMode wrapMode { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		Color[] _pixels;
		byte[] _encoded;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_width = width;
			m_height = height;
			this.format = format;
		}

		public TextureFormat format { get; private set; }

		// The PNG or JPEG file the texture was loaded from, if any.
		internal byte[] EncodedBytes
		{
			get { return _encoded; }
		}

		// Takes a PNG or JPEG file: the size comes from its header; its pixels are not decoded (nothing is drawn here).
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (!ImageSize(data, out w, out h))
				return false;
			m_width = w;
			m_height = h;
			_encoded = data;
			_pixels = null;
			return true;
		}

		internal static bool ImageSize(byte[] data, out int width, out int height)
		{
			width = height = 0;
			if (data == null || data.Length < 24)
				return false;
			if (data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				return true;
			}
			if (data[0] != 0xFF || data[1] != 0xD8)
				return false;
			int i = 2;
			while (i + 9 < data.Length)
			{
				if (data[i] != 0xFF)
				{
					i++;
					continue;
				}
				byte marker = data[i + 1];
				if (marker == 0xFF)
				{
					i++;
					continue;
				}
				int length = (data[i + 2] << 8) | data[i + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					height = (data[i + 5] << 8) | data[i + 6];
					width = (data[i + 7] << 8) | data[i + 8];
					return true;
				}
				i += 2 + length;
			}
			return false;
		}

		Color[] Pixels()
		{
			if (_pixels == null || _pixels.Length != m_width * m_height)
				_pixels = new Color[m_width * m_height];
			return _pixels;
		}

		public Color[] GetPixels()
		{
			return (Color[])Pixels().Clone();
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] p = Pixels();
			Color[] result = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					result[j * blockWidth + i] = p[(y + j) * m_width + x + i];
			return result;
		}

		public void SetPixels(Color[] colors)
		{
			Array.Copy(colors, Pixels(), Math.Min(colors.Length, m_width * m_height));
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			Color[] p = Pixels();
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					p[(y + j) * m_width + x + i] = colors[j * blockWidth + i];
		}

		// Unity uploads the pixels to the graphics card here; there is none.
		public void Apply()
		{
		}

		internal override Object CloneObject(Vector3? position, Quaternion? rotation)
		{
			Texture2D copy = (Texture2D)base.CloneObject(position, rotation);
			copy._pixels = _pixels == null ? null : (Color[])_pixels.Clone();
			return copy;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] _bytes;

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			_bytes = bytes;
		}

		public byte[] bytes
		{
			get { return _bytes; }
		}

		// The file as text (UTF-8 unless a byte order mark says otherwise).
		public string text
		{
			get
			{
				using (StreamReader reader = new StreamReader(new MemoryStream(_bytes), Encoding.UTF8, true))
					return reader.ReadToEnd();
			}
		}

		public override string ToString()
		{
			return text;
		}
	}

	public sealed class AudioClip : Object
	{
		internal AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }

		// A clip from a sound file; its length comes from a WAV or Ogg Vorbis header (0 when unknown).
		internal static AudioClip FromFile(string name, byte[] data)
		{
			return new AudioClip(name, SoundLength(data));
		}

		static float SoundLength(byte[] d)
		{
			if (d.Length >= 44 && Encoding.ASCII.GetString(d, 0, 4) == "RIFF" && Encoding.ASCII.GetString(d, 8, 4) == "WAVE")
			{
				int byteRate = 0;
				for (int i = 12; i + 8 <= d.Length;)
				{
					string id = Encoding.ASCII.GetString(d, i, 4);
					int size = BitConverter.ToInt32(d, i + 4);
					if (id == "fmt ")
						byteRate = BitConverter.ToInt32(d, i + 12);
					else if (id == "data")
						return byteRate == 0 ? 0f : (float)size / byteRate;
					i += 8 + size + (size & 1);
				}
				return 0f;
			}
			if (d.Length >= 58 && Encoding.ASCII.GetString(d, 0, 4) == "OggS")
			{
				int rate = BitConverter.ToInt32(d, 28 + 12);
				for (int i = d.Length - 14; i >= 0; i--)
					if (d[i] == 'O' && d[i + 1] == 'g' && d[i + 2] == 'g' && d[i + 3] == 'S')
						return rate == 0 ? 0f : (float)BitConverter.ToInt64(d, i + 6) / rate;
			}
			return 0f;
		}
	}

	public sealed class GUISkin : Object
	{
	}

	// A dynamic font. No glyph is rasterized here: a requested character gets the metrics of a plain monospaced face of that size.
	public sealed class Font : Object
	{
		public delegate void FontTextureRebuildCallback();

		readonly List<CharacterInfo> _glyphs = new List<CharacterInfo>();

		// As in Unity, a font comes with its material.
		public Material material { get; set; } = new Material(Shader.Find(string.Empty));

		public FontTextureRebuildCallback textureRebuildCallback { get; set; }

		public CharacterInfo[] characterInfo
		{
			get { return _glyphs.ToArray(); }
			set
			{
				_glyphs.Clear();
				_glyphs.AddRange(value);
			}
		}

		public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal)
		{
			if (size <= 0)
				size = 16;
			bool added = false;
			foreach (char c in characters)
			{
				CharacterInfo info;
				if (GetCharacterInfo(c, out info, size, style))
					continue;
				float advance = (float)Math.Ceiling(size * (c < 0x1100 ? 0.55f : 1f));
				int slot = _glyphs.Count;
				info.index = c;
				info.size = size;
				info.style = style;
				info.width = advance;
				info.vert = new Rect(0f, size * 0.8f, advance, -size);
				info.uv = new Rect((slot % 32) / 32f, (slot / 32) / 32f, 1f / 32f, 1f / 32f);
				_glyphs.Add(info);
				added = true;
			}
			if (added && textureRebuildCallback != null)
				textureRebuildCallback();
		}

		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size = 0, FontStyle style = FontStyle.Normal)
		{
			foreach (CharacterInfo g in _glyphs)
				if (g.index == ch && (size == 0 || g.size == size) && g.style == style)
				{
					info = g;
					return true;
				}
			info = new CharacterInfo();
			return false;
		}
	}
}
