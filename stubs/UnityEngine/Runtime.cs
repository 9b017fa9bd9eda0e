// Stand-in for the game engine's services: Time, Application, Input, Screen, PlayerPrefs (kept in
// a file), Debug, Resources (reading src/Resources) and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Fixed at 0.02 and read-only in this stub, unlike Unity, where fixedDeltaTime can be set.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		internal static void Advance()
		{
			// Each step is the fixed 0.02 scaled by timeScale, unlike Unity, where deltaTime is
			// the measured time of the last frame.
			deltaTime = fixedDeltaTime * timeScale;
			time += deltaTime;
			realtimeSinceStartup += fixedDeltaTime;
		}
		internal static void Reset() { time = 0; realtimeSinceStartup = 0; deltaTime = 0; timeScale = 1f; }
	}

	public enum RuntimePlatform { IPhonePlayer, Android }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Always Android in this stub, unlike Unity, which reports the platform the player
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");

		/// <summary>Loads at the end of the frame; a number is the scene's build index.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index) { LoadLevel(Engine.Levels[index]); }
		/// <summary>
		/// Only records the URL, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<string> keys = new HashSet<string>();
		public static Vector3 acceleration;
		public static bool multiTouchEnabled = true;
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(string name) { return keys.Contains(name); }

		/// <summary>Host side: a touch or a key for the coming frame.</summary>
		public static void AddTouch(TouchPhase phase, float x, float y) { touches.Add(new Touch { phase = phase, position = new Vector2(x, y) }); }
		public static void PressKey(string name) { keys.Add(name); }
		internal static void EndFrame() { touches.Clear(); keys.Clear(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 unless a caller sets them, unlike Unity, which reports the real
		/// screen size.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	/// <summary>Preferences kept in a file under persistentDataPath, so the next start sees them.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						int i = line.IndexOf('\t');
						if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
					}
				return values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			// The whole file is rewritten on every set, while Unity writes preferences on Save or
			// when the application quits.
			Directory.CreateDirectory(Application.persistentDataPath);
			var lines = new List<string>();
			foreach (var pair in values) lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value));
			File.WriteAllLines(FilePath, lines);
		}

		/// <summary>Forgets what was read, so the file is read again (a new start).</summary>
		public static void Reload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : 0; }
		public static float GetFloat(string key) { return Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0f; }
		public static string GetString(string key) { return Values.TryGetValue(key, out var v) ? v : string.Empty; }
	}

	public static class Debug
	{
		/// <summary>
		/// Always true in this stub.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
	}

	/// <summary>Reads the Resources folder next to the program: PNGs as textures, empty .prefab files as empty prefabs.</summary>
	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		static Object LoadFile(string file)
		{
			if (cache.TryGetValue(file, out var o) && o != null) return o;
			string name = Path.GetFileNameWithoutExtension(file);
			if (file.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
			{
				var tex = new Texture2D(2, 2);
				tex.LoadImage(File.ReadAllBytes(file));
				tex.name = name;
				o = tex;
			}
			else o = Engine.MakePrefab(new GameObject(name));
			return cache[file] = o;
		}

		static IEnumerable<string> Files(string dir)
		{
			if (!Directory.Exists(dir)) yield break;
			var files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (var f in files)
				if (f.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase)) yield return f;
		}

		public static Object Load(string path)
		{
			string dir = Path.GetDirectoryName(Path.Combine(Root, path)), name = Path.GetFileName(path);
			foreach (var f in Files(dir)) if (Path.GetFileNameWithoutExtension(f) == name) return LoadFile(f);
			return null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type type)
		{
			var list = new List<Object>();
			foreach (var f in Files(Path.Combine(Root, path)))
			{
				var o = LoadFile(f);
				if (type.IsInstanceOfType(o)) list.Add(o);
			}
			return list.ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
