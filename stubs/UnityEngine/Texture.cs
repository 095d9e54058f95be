// Stand-in for the Unity engine (UnityEngine): textures with real pixels (PNG decoded with StbImageSharp) and WWW for local files.
using System;
using System.IO;
using StbImageSharp;

namespace UnityEngine {

public enum TextureFormat { RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
public enum TextureWrapMode { Repeat, Clamp }
public enum FilterMode { Bilinear = 1, Trilinear = 2 }

public class Texture : Object {
	public FilterMode filterMode = FilterMode.Bilinear;
	public int anisoLevel = 1;
	public TextureWrapMode wrapMode = TextureWrapMode.Repeat;

	public virtual int width { get { return 0; } }
	public virtual int height { get { return 0; } }
}

// Pixels are kept row by row from the bottom row up, as Unity keeps them.
public class Texture2D : Texture {
	int w, h;
	Color[] pixels;

	public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
	public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
		w = width;
		h = height;
		pixels = new Color[w * h];
	}

	public override int width { get { return w; } }
	public override int height { get { return h; } }

	// Reads outside the texture clamp or repeat by wrapMode.
	public Color GetPixel(int x, int y) {
		if (w == 0 || h == 0) return Color.clear;
		if (wrapMode == TextureWrapMode.Clamp) {
			x = Mathf.Clamp(x, 0, w - 1);
			y = Mathf.Clamp(y, 0, h - 1);
		} else {
			x = ((x % w) + w) % w;
			y = ((y % h) + h) % h;
		}
		return pixels[y * w + x];
	}

	// Writes outside the texture are dropped.
	public void SetPixel(int x, int y, Color color) {
		if (x >= 0 && x < w && y >= 0 && y < h) pixels[y * w + x] = color;
	}

	public Color[] GetPixels() { return (Color[])pixels.Clone(); }

	public void SetPixels(Color[] colors) { SetPixels(0, 0, w, h, colors); }

	// Fills the block of blockWidth x blockHeight pixels whose bottom left corner is (x, y).
	public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors) {
		for (int j = 0; j < blockHeight; j++)
			for (int i = 0; i < blockWidth; i++)
				SetPixel(x + i, y + j, colors[j * blockWidth + i]);
	}

	public Color32[] GetPixels32() {
		Color32[] c = new Color32[pixels.Length];
		for (int i = 0; i < c.Length; i++) c[i] = pixels[i];
		return c;
	}

	public void SetPixels32(Color32[] colors) {
		for (int i = 0; i < pixels.Length && i < colors.Length; i++) pixels[i] = colors[i];
	}

	// Uploads to the graphics card in Unity; the pixels are already kept here.
	public void Apply() { }

	// Replaces size and pixels with the decoded image (PNG or JPG); bytes that are no image leave the texture as it was.
	internal void LoadPng(byte[] data) {
		ImageResult img;
		try {
			img = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
		} catch (Exception) {
			return;
		}
		w = img.Width;
		h = img.Height;
		pixels = new Color[w * h];
		for (int y = 0; y < h; y++) {
			int src = (h - 1 - y) * w * 4;
			for (int x = 0; x < w; x++, src += 4)
				pixels[y * w + x] = new Color32(img.Data[src], img.Data[src + 1], img.Data[src + 2], img.Data[src + 3]);
		}
	}
}

// Reads file:// URLs and plain paths at once; a coroutine that yields it resumes the next frame.
public class WWW {
	readonly byte[] data = new byte[0];
	readonly string err;

	public WWW(string url) {
		string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
		if (path.Contains("://")) {
			err = "Unsupported URL: " + url;
			return;
		}
		try {
			data = File.ReadAllBytes(path);
		} catch (Exception) {
			err = "Couldn't open file " + path;
		}
	}

	public bool isDone { get { return true; } }
	public string error { get { return err; } }
	public byte[] bytes { get { return data; } }

	public string text { get { return TextAsset.Decode(data); } }

	public void LoadImageIntoTexture(Texture2D tex) { tex.LoadPng(data); }
}

}
