// Stands in for Unity's runtime services: Time, Application, PlayerPrefs, Resources, Debug, Input, Screen, GUILayout, yield instructions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		static double now, real, levelStart;
		static float scale = 1;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
		internal static void Advance(float frame) { frameCount++; deltaTime = frame * scale; now += (double)frame * scale; real += frame; }
		internal static void LevelLoaded() { levelStart = now; }
		internal static void Reset() { now = real = levelStart = 0; deltaTime = 0; frameCount = 0; scale = 1; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; } = -1;
		public static void LoadLevel(string name) { Engine.nextLevel = name; }
		public static void LoadLevel(int index) { Engine.nextLevel = Engine.SceneName(index); }
		public static void Quit() { PlayerPrefs.Flush(); Engine.Output("quit"); Engine.quitRequested = true; }
		public static void OpenURL(string url) { Engine.Output("url: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output("log: " + message); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string dir;
		static bool dirty;
		static Dictionary<string, object> D
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				// Prefs live in a tab-separated text file under this directory. Unity uses each
				// platform's own store.
				dir = Environment.GetEnvironmentVariable("TANKGAME_PREFS");
				if (string.IsNullOrEmpty(dir)) dir = ".tankgame-prefs";
				string file = Path.Combine(dir, "prefs.txt");
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string k = Unescape(p[0]), v = Unescape(p[2]);
						data[k] = p[1] == "i" ? (object)int.Parse(v, CultureInfo.InvariantCulture) : p[1] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return data;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
		static void Set(string key, object v) { D[key] = v; dirty = true; }
		static T Get<T>(string key, T defaultValue) { object v; return D.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void DeleteAll() { D.Clear(); dirty = true; }
		public static void Save() { Flush(); }
		public static SortedDictionary<string, object> Dump() { return new SortedDictionary<string, object>(D, StringComparer.Ordinal); }
		internal static void Flush()
		{
			if (!dirty) return;
			dirty = false;
			Directory.CreateDirectory(dir);
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in data)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				b.Append(Escape(kv.Key)).Append('\t').Append(t).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(Path.Combine(dir, "prefs.txt"), b.ToString());
		}
		internal static void Reset() { Flush(); data = null; }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			string key = systemTypeInstance.FullName + ":" + path;
			if (cache.TryGetValue(key, out o)) return o;
			// Every path loads. A missing asset gives a fresh instance named by the path and
			// cached per type, where Unity returns null.
			o = (Object)Activator.CreateInstance(systemTypeInstance, true);
			o.name = path;
			return cache[key] = o;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed. Unity reports the actual window or display size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
		public Vector2 position { get; private set; }
		public TouchPhase phase { get; private set; }
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		static bool[] mouseUp = new bool[3];
		static HashSet<string> keys = new HashSet<string>();
		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static void SetTouches(params Touch[] t) { current = t ?? new Touch[0]; }
		public static void SetMouseUp(int button) { mouseUp[button] = true; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
		public static void PressKey(string name) { keys.Add(name); }
		public static bool GetKeyDown(string name) { return keys.Contains(name); }
		internal static void EndFrame() { current = new Touch[0]; mouseUp = new bool[3]; keys.Clear(); }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;
		public string text { get; set; }
		public bool done { get; private set; }
		public bool active { get; set; }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			current = new TouchScreenKeyboard { text = text, active = true };
			Engine.Output("keyboard: " + text);
			return current;
		}
		public static void Answer(string text)
		{
			if (current == null) { Engine.Output("error: no keyboard is open"); return; }
			current.text = text;
			current.done = true;
			current.active = false;
			current = null;
		}
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GUILayout
	{
		static HashSet<string> shown = new HashSet<string>(), now = new HashSet<string>();
		public static void Label(string text, params GUILayoutOption[] options) { if (now.Add(text) && !shown.Contains(text)) Engine.Output("gui: " + text); }
		/// <summary>
		/// Buttons never report a click here, unlike Unity, which returns true on the frame they
		/// are clicked. TextField likewise gives back its input unchanged.
		/// </summary>
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static void Space(float pixels) { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(); }
		internal static void EndFrame() { HashSet<string> t = shown; shown = now; now = t; now.Clear(); }
		internal static void Reset() { shown.Clear(); now.Clear(); }
	}

	public class YieldInstruction
	{
		public virtual bool keepWaiting { get { return false; } }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
		public override bool keepWaiting { get { return !done; } }
	}
}
