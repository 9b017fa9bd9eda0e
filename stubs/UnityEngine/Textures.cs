// Stand-in for the game engine's textures and immediate-mode GUI: Texture2D keeps real pixels
// (PNG through BigGustave); GUI keeps its draws for the host to print and answers buttons from
// the host's taps.
using System;
using System.Collections.Generic;
using System.IO;
using BigGustave;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear }
	public enum TextureFormat { ARGB32, RGBA32 }
	public enum ScaleMode { StretchToFill, ScaleAndCrop }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
		public FilterMode filterMode;
	}

	public class Texture2D : Texture
	{
		Color32[] pixels;

		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		void Resize(int w, int h) { width = w; height = h; pixels = new Color32[w * h]; }

		/// <summary>Rows from the bottom, as the engine stores them.</summary>
		public Color[] GetPixels()
		{
			var r = new Color[pixels.Length];
			for (int i = 0; i < r.Length; i++) r[i] = pixels[i];
			return r;
		}
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
			return r;
		}
		public void SetPixels(Color[] colors) { SetPixels(0, 0, width, height, colors); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}
		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
		}
		public Color GetPixel(int x, int y) { return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)]; }
		public void Apply() { }

		/// <summary>Copies what was rendered into this texture at (x, y): nothing is rendered, so the block turns black.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int j = 0; j < (int)source.height; j++)
				for (int i = 0; i < (int)source.width; i++)
					SetPixel(destX + i, destY + j, new Color(0, 0, 0, 1));
		}

		public byte[] EncodeToPNG()
		{
			var builder = PngBuilder.Create(width, height, true);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					var c = pixels[(height - 1 - y) * width + x];
					builder.SetPixel(new Pixel(c.r, c.g, c.b, c.a, false), x, y);
				}
			using (var ms = new MemoryStream())
			{
				builder.Save(ms);
				return ms.ToArray();
			}
		}

		public bool LoadImage(byte[] data)
		{
			Png png;
			try { png = Png.Open(data); }
			catch (Exception) { return false; }
			Resize(png.Width, png.Height);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					var p = png.GetPixel(x, y);
					pixels[(height - 1 - y) * width + x] = new Color32(p.R, p.G, p.B, p.A);
				}
			return true;
		}
	}

	/// <summary>What a camera would render into: only its size is kept.</summary>
	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class GUIStyleState { public Texture2D background; }
	public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); }

	public static class GUI
	{
		public static int depth;
		/// <summary>What was drawn in the last frame's OnGUI, for the host to print.</summary>
		public static readonly List<string> Draws = new List<string>();
		static readonly List<string> drawing = new List<string>();
		static readonly List<Vector2> taps = new List<Vector2>();
		static readonly List<Vector2> frameTaps = new List<Vector2>();

		/// <summary>Host side: a tap at GUI coordinates (origin top left) for the coming frame.</summary>
		public static void Tap(float x, float y) { taps.Add(new Vector2(x, y)); }

		internal static void BeginFrame() { drawing.Clear(); frameTaps.Clear(); frameTaps.AddRange(taps); taps.Clear(); }
		internal static void EndFrame() { Draws.Clear(); Draws.AddRange(drawing); frameTaps.Clear(); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			drawing.Add("texture " + (image == null ? "none" : image.name) + " " + position);
		}

		/// <summary>True when a tap of this frame lies in the rect; each tap presses one button.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			string bg = style?.normal.background == null ? text : style.normal.background.name;
			drawing.Add("button " + bg + " " + position);
			int hit = frameTaps.FindIndex(position.Contains);
			if (hit < 0) return false;
			frameTaps.RemoveAt(hit);
			return true;
		}
	}
}
