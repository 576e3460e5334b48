// Stands in for Unity's assets and services (UnityEngine): Resources, textures, materials, PlayerPrefs, Application, Debug, input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace AOT
{
	internal static class Marker { }
}

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + "|" + path;
			Object o;
			if (Host.loaded.TryGetValue(key, out o) && o) return o;
			o = Host.LoadAsset(path, systemTypeInstance);
			if ((object)o != null) Host.loaded[key] = o;
			return o;
		}
		/// <summary>
		/// Frees nothing here and returns void, where Unity's unloads unreferenced assets and
		/// returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];
		public string text { get { return Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } internal set { data = value; } }
	}

	public class Texture : Object
	{
		internal int w = 64, h = 64;
		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, DXT1 = 10 }

	public sealed class Texture2D : Texture
	{
		Color[] pixels;
		Texture2D() : this(64, 64, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { w = width; h = height; pixels = new Color[w * h]; }
		public Color[] GetPixels(int miplevel) { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					if (x + i < w && y + j < h) r[j * blockWidth + i] = pixels[(y + j) * w + x + i];
			return r;
		}
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public void Apply() { }
		/// <summary>
		/// Reads nothing in this stub, so the texture keeps its pixels; Unity copies the pixels of
		/// the active render target into it.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		// A real PNG of the pixels: 8-bit RGBA, the top row (Unity's last) first, rows unfiltered.
		public byte[] EncodeToPNG()
		{
			MemoryStream rows = new MemoryStream();
			using (System.IO.Compression.ZLibStream z = new System.IO.Compression.ZLibStream(rows, System.IO.Compression.CompressionLevel.Fastest, true))
				for (int y = h - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < w; x++)
					{
						Color p = pixels[y * w + x];
						foreach (float c in new[] { p.r, p.g, p.b, p.a }) z.WriteByte((byte)Math.Round(Math.Clamp(c, 0f, 1f) * 255));
					}
				}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", [.. BigEndian((uint)w), .. BigEndian((uint)h), 8, 6, 0, 0, 0]);
			Chunk(png, "IDAT", rows.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(MemoryStream png, string type, byte[] data)
		{
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			uint crc = ~0u;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
			}
			png.Write(BigEndian((uint)data.Length));
			png.Write(body);
			png.Write(BigEndian(~crc));
		}

		static byte[] BigEndian(uint v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

		// Reads the size of a PNG (no pixels are decoded: nothing is drawn here).
		public bool LoadImage(byte[] data)
		{
			// Only PNG is read; JPEG data gives false here, though Unity's LoadImage decodes JPEG
			// as well.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			w = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
			h = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
			pixels = new Color[w * h];
			return true;
		}
	}

	public sealed class Sprite : Object
	{
		Sprite() { }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite(); }
	}

	public sealed class AudioClip : Object
	{
		AudioClip() { }
	}

	public sealed class Shader : Object
	{
		Shader() { }
		/// <summary>
		/// Never gives null here, whatever the name; Unity's Find returns null for a shader it does
		/// not know.
		/// </summary>
		public static Shader Find(string name) { return new Shader { nm = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			nm = source.nm;
			shader = source.shader;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			colors = new Dictionary<string, Color>(source.colors);
		}
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
	}

	public sealed class AssetBundle : Object
	{
		public Object LoadAsset(string name, Type type) { return Host.Placeholder(type, name); }
	}

	// Reads file:// URLs as Unity does (the texture named after the file); any other URL has no network here.
	public sealed class WWW : IDisposable
	{
		readonly string path;
		readonly byte[] data;
		public WWW(string url)
		{
			if (url.StartsWith("file://") && File.Exists(path = new Uri(url).LocalPath)) data = File.ReadAllBytes(path);
			else Debug.Log("WWW " + url + ": no network");
		}
		public string error { get { return data != null ? null : "Cannot connect to destination host"; } }
		public bool isDone { get { return true; } }
		public byte[] bytes { get { return data ?? new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D textureNonReadable
		{
			get
			{
				Texture2D t = new Texture2D(64, 64, TextureFormat.RGBA32, false);
				if (data != null) { t.LoadImage(data); t.nm = Path.GetFileName(path); }
				return t;
			}
		}
		public void Dispose() { }
	}

	public static class Caching
	{
		public static bool CleanCache() { return true; }
	}

	public static class PlayerPrefs
	{
		static readonly object gate = new object();
		static Dictionary<string, string[]> data;

		static Dictionary<string, string[]> D
		{
			get
			{
				if (data != null) return data;
				string f = Path.Combine(Host.PersistentDataPath, "PlayerPrefs.json");
				data = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(f)) : new Dictionary<string, string[]>();
				return data;
			}
		}

		internal static void Unload() { lock (gate) data = null; }

		public static void Save()
		{
			lock (gate)
			{
				Directory.CreateDirectory(Host.PersistentDataPath);
				File.WriteAllText(Path.Combine(Host.PersistentDataPath, "PlayerPrefs.json"), JsonSerializer.Serialize(D));
			}
		}

		/// <summary>
		/// Each change is written to the file at once; Unity keeps changes in memory until Save or
		/// a normal quit.
		/// </summary>
		static void Set(string key, string type, string value) { lock (gate) D[key] = new[] { type, value }; Save(); }
		static string Get(string key, string type) { lock (gate) { string[] v; return D.TryGetValue(key, out v) && v[0] == type ? v[1] : null; } }

		public static void SetInt(string key, int value) { Set(key, "i", value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s", value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, "i"); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key) { string v = Get(key, "f"); return v == null ? 0f : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key) { return Get(key, "s") ?? ""; }
		public static bool HasKey(string key) { lock (gate) return D.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (gate) D.Remove(key); Save(); }
		public static void DeleteAll() { lock (gate) D.Clear(); Save(); }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath { get { return Host.PersistentDataPath; } }
		public static string loadedLevelName { get { return Host.CurrentScene; } }
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		public static void Quit() { Host.QuitRequested = true; }
		/// <summary>
		/// Only logs the URL; Unity opens it with the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size here; Unity gives the current size of the window or screen in pixels.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Input
	{
		/// <summary>
		/// No pointer or button input exists here: the position stays at zero and no press is ever
		/// reported.
		/// </summary>
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButtonDown(int button) { return false; }
	}

	public static class Physics
	{
		/// <summary>
		/// Always false with an empty hit here; Unity casts the ray against the scene's colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}
}
