// Stand-in for the game engine (UnityEngine): time, input, screen, application, logging, saved
// preferences and resources. Input and screen size are set by the start (or a test) for the next frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		private static float _timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Gives the last frame's deltaTime unchanged; in Unity this value is smoothed over several
		/// frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get; set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time - _levelStart; } }
		private static float _levelStart;

		public static float timeScale
		{
			get { return _timeScale; }
			set { _timeScale = Math.Max(0f, value); }
		}

		internal static void Advance(float frame)
		{
			deltaTime = frame * _timeScale;
			// Each Advance overwrites the fixed step with the frame's scaled delta, whereas Unity
			// keeps fixedDeltaTime at its set interval.
			fixedDeltaTime = deltaTime;
			time += deltaTime;
			// Grows only by the frame lengths passed in, not by the wall clock as in Unity.
			realtimeSinceStartup += frame;
		}

		internal static void LevelLoaded() { _levelStart = time; }

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = _levelStart = 0f;
			_timeScale = 1f;
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;

		public Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			this.position = position;
			this.deltaPosition = deltaPosition;
			this.phase = phase;
		}
	}

	public enum KeyCode
	{
		Escape = 27,
		D = 100,
		Menu = 319
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> _queuedKeys = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();
		private static Touch[] _queuedTouches = new Touch[0];

		public static Touch[] touches { get; private set; }
		public static int touchCount { get { return touches.Length; } }
		// A device has no mouse: its button is never pressed.
		public static Vector3 mousePosition { get { return Vector3.zero; } }

		static Input() { touches = new Touch[0]; }

		public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }
		/// <summary>
		/// Both mouse-button reads always give false here; Unity reports the real button state.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static Touch GetTouch(int index) { return touches[index]; }

		// Host side: what the device reports in the next frame.
		public static void PressKey(KeyCode key) { _queuedKeys.Add(key); }
		public static void SetTouches(params Touch[] next) { _queuedTouches = next; }

		internal static void BeginFrame()
		{
			_keys.Clear();
			_keys.UnionWith(_queuedKeys);
			_queuedKeys.Clear();
			touches = _queuedTouches;
			_queuedTouches = new Touch[0];
		}

		internal static void EndFrame()
		{
			_keys.Clear();
			touches = new Touch[0];
		}

		internal static void Clear()
		{
			EndFrame();
			_queuedKeys.Clear();
			_queuedTouches = new Touch[0];
		}
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		OSXWebPlayer,
		WindowsWebPlayer,
		WindowsEditor,
		Android
	}

	public enum SystemLanguage
	{
		Danish,
		English,
		Finnish,
		French,
		German,
		Icelandic,
		Italian,
		Japanese,
		Norwegian,
		Spanish,
		Swedish,
		Unknown
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static bool isLoadingLevel { get { return EngineHost.LevelPending; } }
		public static RuntimePlatform platform = RuntimePlatform.Android;
		// The device's language: that of the machine's UI culture, Unknown where it names none of the values.
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage language;
				return Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.Unknown;
			}
		}
		/// <summary>
		/// Always false, unlike Unity, which gives true when running inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static int targetFrameRate = -1;

		static Application() { loadedLevelName = string.Empty; }

		public static void LoadLevel(string name) { EngineHost.RequestLevel(name, false); }
		public static void LoadLevelAdditive(string name) { EngineHost.RequestLevel(name, true); }
		/// <summary>
		/// Only logs the address; Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.Write("[url] " + url); }
		/// <summary>
		/// Only logs and sets a flag for the host loop; Unity's Quit ends the player.
		/// </summary>
		public static void Quit()
		{
			EngineHost.Write("[application] quit");
			EngineHost.Quitting = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Write(Convert.ToString(message, CultureInfo.InvariantCulture)); }
		public static void LogWarning(object message) { EngineHost.Write("[warning] " + message); }
		public static void LogError(object message) { EngineHost.Write("[error] " + message); }
		/// <summary>
		/// Draws nothing; Unity draws the line in the scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	// Preferences kept in a file, one "type key value" line each; FilePath may be pointed elsewhere (tests).
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> _values;
		private static string _filePath = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");

		public static string FilePath
		{
			get { return _filePath; }
			set { _filePath = value; _values = null; }
		}

		private static Dictionary<string, object> Values
		{
			get
			{
				if (_values != null) return _values;
				_values = new Dictionary<string, object>();
				if (!File.Exists(_filePath)) return _values;
				foreach (string line in File.ReadAllLines(_filePath))
				{
					string[] parts = line.Split('\t');
					if (parts.Length != 3) continue;
					string key = Unescape(parts[1]);
					if (parts[0] == "i") _values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
					else if (parts[0] == "f") _values[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
					else _values[key] = Unescape(parts[2]);
				}
				return _values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		/// <summary>
		/// Each setter writes the whole file at once, where Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is string ? Escape((string)pair.Value) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(value).Append('\n');
			}
			File.WriteAllText(_filePath, sb.ToString());
		}

		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		/// <summary>
		/// Re-encodes the text as UTF-8, whereas Unity gives the file's raw bytes.
		/// </summary>
		public byte[] bytes { get { return Encoding.UTF8.GetBytes(text); } }
	}

	// Resources come from the Resources folder beside the program; text files load as TextAsset.
	public static class Resources
	{
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			// Only .txt files are found, so any other asset type gives null; Unity loads every
			// asset type.
			string file = Path.Combine(Folder, path + ".txt");
			if (!File.Exists(file)) return null;
			TextAsset asset = new TextAsset();
			asset.name = Path.GetFileName(path);
			asset.text = File.ReadAllText(file);
			return asset;
		}

		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			return o != null && type.IsInstanceOfType(o) ? o : null;
		}
	}
}
