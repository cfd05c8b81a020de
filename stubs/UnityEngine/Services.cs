// Stand-in for the Unity engine (UnityEngine): its services (Time, PlayerPrefs, RemoteSettings for
// the remote-settings service, Resources, JsonUtility, Debug, Screen, Application, TextAsset).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		internal static double now;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	/// <summary>In memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	/// <summary>A local key store that the host or a test fills with Set.</summary>
	public static class RemoteSettings
	{
		public delegate void UpdatedEventHandler();
		public static event UpdatedEventHandler Updated;
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void Set(string key, object value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) ? Convert.ToInt32(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) ? Convert.ToSingle(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static bool GetBool(string key, bool defaultValue) { return values.TryGetValue(key, out object v) ? Convert.ToBoolean(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static void ForceUpdate() { Updated?.Invoke(); }

		internal static void Clear()
		{
			values.Clear();
			Updated = null;
		}
	}

	/// <summary>Files under the build's Resources folder, found by relative path without extension.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load<Object>(path); }

		public static T Load<T>(string path) where T : Object
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
			{
				if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(path)) continue;
				if (!loaded.TryGetValue(file, out Object asset)) loaded[file] = asset = LoadFile(file);
				if (asset is T found) return found;
			}
			return null;
		}

		// Text is read; every other kind is a blank placeholder named after the file.
		static Object LoadFile(string file)
		{
			Object asset;
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
			case ".txt": case ".json": case ".bytes": asset = new TextAsset(File.ReadAllText(file)); break;
			case ".mat": asset = new Material(Shader.Find("Standard")); break;
			case ".png": case ".jpg": asset = new Texture2D(0, 0, TextureFormat.RGBA32, false); break;
			case ".wav": case ".mp3": case ".ogg": asset = new AudioClip(); break;
			case ".prefab": case ".fbx": case ".obj": asset = new GameObject("", false); break;
			default: return null;
			}
			asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	/// <summary>Public fields, enums as numbers.</summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// Public settable properties are filled as well as fields, and malformed text throws
		/// JsonException. Unity fills fields only and throws ArgumentException.
		/// </summary>
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>The host may set the size and the safe area (full screen unless set).</summary>
	public static class Screen
	{
		static Rect? safe;

		/// <summary>
		/// The size is a fixed 1080 by 1920 until the host sets it, where Unity reports the actual
		/// display.
		/// </summary>
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
		public static Rect safeArea { get { return safe ?? new Rect(0, 0, width, height); } set { safe = value; } }

		internal static void Reset()
		{
			width = 1080;
			height = 1920;
			safe = null;
		}
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static string version { get { return typeof(Application).Assembly.GetName().Version.ToString(3); } }
	}
}
