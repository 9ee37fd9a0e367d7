// Stand-in for the Unity engine: input, time, the application, PlayerPrefs, Resources and the
// log. The host sets the input and steps the frames (Engine.Step).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine {
	public enum KeyCode {
		Escape = 27,
	}

	public enum RuntimePlatform {
		LinuxPlayer,
		IPhonePlayer,
		Android,
	}

	public enum SystemLanguage {
		English,
		Italian,
		Russian,
		Spanish,
	}

	public struct Touch {
		public Vector2 position;
	}

	/// <summary>Input as the host sets it: mouse buttons and position, touches, keys down this frame.</summary>
	public static class Input {
		private static readonly bool[] buttons = new bool[3];
		private static readonly HashSet<KeyCode> keys_down = new HashSet<KeyCode>();

		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetKeyDown(KeyCode key) { return keys_down.Contains(key); }

		/// <summary>Stand-in only: holds a mouse button down or lets it go.</summary>
		public static void SetMouseButton(int button, bool down) { buttons[button] = down; }

		/// <summary>Stand-in only: the key reads as down for the next frame.</summary>
		public static void PressKey(KeyCode key) { keys_down.Add(key); }

		internal static void end_frame() { keys_down.Clear(); }

		internal static void reset() {
			Array.Clear(buttons);
			keys_down.Clear();
			mousePosition = new Vector3();
			touches = new Touch[0];
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>Stand-in only: set by Quit, read by the host, which then ends.</summary>
		public static bool HasQuit;

		public static void Quit() { HasQuit = true; }

		/// <summary>From LANG: it → Italian, ru → Russian, es → Spanish, else English.</summary>
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
				if (lang.StartsWith("it")) return SystemLanguage.Italian;
				if (lang.StartsWith("ru")) return SystemLanguage.Russian;
				if (lang.StartsWith("es")) return SystemLanguage.Spanish;
				return SystemLanguage.English;
			}
		}
	}

	/// <summary>
	/// Keys and values kept in a text file, one "key TAB type TAB value" a line, read on first use
	/// and written by Save.
	/// </summary>
	public static class PlayerPrefs {
		private static Dictionary<string, object> values;
		private static string path = "playerprefs.txt";

		/// <summary>Stand-in only: the file; setting it reads that file on next use.</summary>
		public static string FilePath {
			get { return path; }
			set { path = value; values = null; }
		}

		public static string GetString(string key) { return all().TryGetValue(key, out var v) && v is string s ? s : string.Empty; }
		public static int GetInt(string key) { return all().TryGetValue(key, out var v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return all().TryGetValue(key, out var v) && v is float f ? f : 0f; }
		public static void SetString(string key, string value) { all()[key] = value; }
		public static void SetInt(string key, int value) { all()[key] = value; }
		public static void SetFloat(string key, float value) { all()[key] = value; }

		public static void Save() {
			var text = new StringBuilder();
			foreach (var kv in all()) {
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				text.Append(kv.Key).Append('\t').Append(type).Append('\t').Append(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)).Append('\n');
			}
			File.WriteAllText(path, text.ToString());
		}

		internal static void reset() { values = null; }

		private static Dictionary<string, object> all() {
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (!File.Exists(path)) return values;
			foreach (var line in File.ReadAllLines(path)) {
				var f = line.Split('\t');
				if (f.Length < 3) continue;
				if (f[1] == "int") values[f[0]] = int.Parse(f[2], CultureInfo.InvariantCulture);
				else if (f[1] == "float") values[f[0]] = float.Parse(f[2], CultureInfo.InvariantCulture);
				else values[f[0]] = f[2];
			}
			return values;
		}
	}

	public class TextAsset : Object {
		public byte[] bytes;
		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}

	/// <summary>Loads Resources/name.* beside the program as a TextAsset; null when absent.</summary>
	public static class Resources {
		public static Object Load(string name) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, name + ".*").FirstOrDefault();
			if (file == null) return null;
			return new TextAsset { name = name, bytes = File.ReadAllBytes(file) };
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
	}
}

namespace UnityEngine.SceneManagement {
	/// <summary>Named by the scripts' using directives only.</summary>
	public static class SceneManager {
	}
}
