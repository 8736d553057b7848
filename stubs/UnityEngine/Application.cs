// Stand-in for UnityEngine's static services: Application (LoadLevel through the start's scene
// builder, OpenURL printed), PlayerPrefs (a dictionary saved as a file under persistentDataPath),
// Time (a fixed 1/60 s frame), Input (keys set by the start), Screen, Resources (text from the
// shipped Resources folder, blank art), Debug and the log callback.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer,
		WP8Player, MetroPlayerX86, MetroPlayerX64, MetroPlayerARM
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		private static string _dataPath = Path.Combine(AppContext.BaseDirectory, "data");
		internal static event LogCallback LogReceived;

		/// <summary>A desktop editor by default, so keyboard control stays.</summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static int targetFrameRate = -1;
		public static string loadedLevelName = "";
		public static bool isPlaying { get { return true; } }

		/// <summary>A setting of the start (--data); created when set.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(_dataPath); return _dataPath; }
			// Unity's persistentDataPath can't be set. Here, setting it moves the data folder and
			// drops the cached prefs, so they are read again from the new folder's file.
			set { _dataPath = value; PlayerPrefs.Reload(); }
		}

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { Console.WriteLine("Application.Quit"); Engine.QuitRequested = true; }
		public static void RegisterLogCallback(LogCallback handler) { LogReceived = handler; }

		internal static void Report(string message, string stack, LogType type)
		{
			if (LogReceived != null) LogReceived(message, stack, type);
		}
	}

	public static class Debug
	{
		/// <summary>Prints Log and LogWarning messages too (the start's --log).</summary>
		public static bool Verbose;

		/// <summary>
		/// Log and LogWarning print only when Verbose is set and never reach the log callback,
		/// while in Unity every log type goes to both.
		/// </summary>
		public static void Log(object message) { if (Verbose) Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { if (Verbose) Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
			Application.Report(Convert.ToString(message), Environment.StackTrace, LogType.Error);
		}
		public static void LogException(Exception e)
		{
			Console.Error.WriteLine("Exception: " + e);
			Application.Report(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception);
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, object> _prefs;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		private static Dictionary<string, object> Prefs
		{
			get
			{
				if (_prefs == null)
					_prefs = File.Exists(FilePath)
						? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
						: new Dictionary<string, object>();
				return _prefs;
			}
		}

		internal static void Reload() { _prefs = null; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && (v is long || v is int) ? Convert.ToInt32(v) : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && (v is double || v is float) ? Convert.ToSingle(v) : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		/// <summary>
		/// Only this call writes the file, whereas Unity also saves the prefs when the application
		/// quits.
		/// </summary>
		public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs, Formatting.Indented)); }
	}

	public static class Time
	{
		public const float FrameTime = 1f / 60f;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = FrameTime;
		public static float deltaTime { get { return FrameTime * timeScale; } }
		public static float time { get; private set; }
		/// <summary>
		/// Grows by one FrameTime each frame, not by wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get { return Engine.FrameCount; } }

		internal static void Advance() { time += deltaTime; realtimeSinceStartup += FrameTime; }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftControl, LeftShift,
		Mouse0
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>(), _last = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>();

		/// <summary>The key that the "Shoot" axis reads.</summary>
		public const KeyCode ShootKey = KeyCode.X;

		public static Vector3 mousePosition = Vector3.zero;

		/// <summary>Holds or releases a key; set by the start before the frames it runs.</summary>
		public static void SetKey(KeyCode key, bool held)
		{
			if (held) _held.Add(key);
			else { _held.Remove(key); _last.Remove(key); }
		}
		public static void ReleaseAll() { _held.Clear(); _last.Clear(); _down.Clear(); }

		internal static void BeginFrame()
		{
			_down.Clear();
			foreach (var k in _held) if (!_last.Contains(k)) _down.Add(k);
			_last.Clear();
			_last.UnionWith(_held);
		}

		public static bool GetKey(KeyCode key) { return _held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && GetKey(KeyCode.Mouse0); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && GetKeyDown(KeyCode.Mouse0); }

		/// <summary>"Horizontal" is the arrow keys, "Jump" Space, "Shoot" ShootKey.</summary>
		public static float GetAxis(string axis)
		{
			// Each axis jumps straight to -1, 0 or 1, unlike Unity's GetAxis, which smooths
			// keyboard axes over several frames.
			switch (axis)
			{
				case "Horizontal": return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
				case "Vertical": return (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f);
				case "Jump": return GetKey(KeyCode.Space) ? 1f : 0f;
				case "Shoot": return GetKey(ShootKey) ? 1f : 0f;
			}
			throw new ArgumentException("Input Axis " + axis + " is not setup.");
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 96f;
	}

	public static class TouchScreenKeyboard
	{
		public static bool visible { get { return false; } }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>Text from the shipped Resources folder; art and sound are blank placeholders.</summary>
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(TextAsset))
			{
				string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
				string file = Directory.Exists(dir) ? Array.Find(Directory.GetFiles(dir, "*", SearchOption.AllDirectories),
					f => Path.ChangeExtension(Path.GetRelativePath(dir, f), null).Replace('\\', '/') == path) : null;
				return file == null ? null : (T)(Object)new TextAsset { text = File.ReadAllText(file), name = path };
			}
			// Any other type gives a blank object named by the path even when no such asset
			// exists, while Unity gives null for a missing asset.
			var blank = (T)Activator.CreateInstance(typeof(T), true);
			blank.name = path;
			return blank;
		}
	}
}
