/*
 * Drives the game from text commands and reports what each command changed. Run skips blank and #
 * lines, then snapshots every scene object, the time scale and the PlayerPrefs, and passes the
 * command to Do. Report then compares the snapshot with the new state and writes the engine
 * output, plus every toggled, added or removed object and every text, colour, movement, sound,
 * tint and pref change. All replies collect in the shared said buffer, and Flush returns and
 * empties it, so each Begin or Run returns only its own text. Begin starts the Logo scene. quit
 * turns true on the quit command or when the game requests quit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public class Commands
{
	public static bool quit;
	/// <summary>
	/// Extra frames run after each input so the game can react before the report.
	/// </summary>
	public static int few = 5;
	/// <summary>
	/// Printed for an unknown command and for missing or malformed arguments.
	/// </summary>
	const string usage = "commands: tap NAME | stick left|right DX DY [SECONDS] | type TEXT | key K | pause | wait SECONDS | room MODE COMMENT | show [PATH] | prefs | quit";
	/// <summary>
	/// Numbers are parsed and printed culture-invariant, so "0.5" reads the same on any system
	/// locale.
	/// </summary>
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;
	/// <summary>
	/// Text collected for the current Begin or Run until Flush hands it out.
	/// </summary>
	static StringBuilder said = new StringBuilder();

	/// <summary>
	/// Observable state of one object at one moment; Report compares an old and a new one per
	/// object. text and color come from an exSpriteFont, pos and view are set only for a player (a
	/// root with a Rigidbody and a child Camera), border is the guiBorder's name and tint the
	/// material's _TintColor as text.
	/// </summary>
	class State
	{
		public bool self, playing, player;
		public Vector3 pos, view;
		public string text, border, tint;
		public Color color;
	}

	/// <summary>
	/// Runs one frame and reports against an empty snapshot, so nothing counts as changed; the
	/// "scene: Logo" output line makes Report list the scene's texts and buttons.
	/// </summary>
	public static string Begin()
	{
		quit = false;
		Engine.Start("Logo");
		Engine.Step();
		Report(new Dictionary<GameObject, State>(), Time.timeScale, PlayerPrefs.Dump());
		return Flush();
	}

	public static string Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
			return "";
		Say("> " + line);
		Dictionary<GameObject, State> before = Snap();
		float scale = Time.timeScale;
		SortedDictionary<string, object> prefs = PlayerPrefs.Dump();
		// For "room 1vs1 hello there", w[0] is "room" and rest is "1vs1 hello there"; a one-word
		// line gives an empty rest.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string rest = w.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : "";
		try
		{
			if (!Do(w[0], w, rest))
				Say(usage);
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Say(usage);
		}
		// When a scene loaded during the command, one more frame lets its new objects run Start
		// before the report, unless the game has already asked to quit.
		if (Engine.output.Any(l => l.StartsWith("scene: ")) && !Engine.quitRequested)
			Engine.Step();
		Report(before, scale, prefs);
		// Setting quit here makes the notice appear once and ends Program's read loop.
		if (Engine.quitRequested && !quit)
		{
			quit = true;
			Say("(the game has quit)");
		}
		return Flush();
	}

	/// <summary>
	/// Returns false for an unknown command or a missing NAME or key, which makes Run print the
	/// usage. stick takes pixel offsets from the stick origin and defaults to 1 second, and room
	/// splits off its first word as MODE and keeps the rest as COMMENT.
	/// </summary>
	static bool Do(string cmd, string[] w, string rest)
	{
		switch (cmd)
		{
			case "tap": if (w.Length < 2) return false; Tap(rest); return true;
			case "stick": if (w[1] != "left" && w[1] != "right") return false; Stick(w[1] == "right", F(w[2]), F(w[3]), w.Length > 4 ? F(w[4]) : 1); return true;
			case "type": TouchScreenKeyboard.Answer(rest); Frames(few); return true;
			case "key": if (w.Length < 2) return false; Input.PressKey(rest); Frames(few); return true;
			case "pause": Pause(); return true;
			case "wait": Engine.Run(F(w[1])); return true;
			case "room": Room(w[1], rest.Substring(w[1].Length).Trim()); return true;
			case "show": Show(rest); return true;
			case "prefs": foreach (KeyValuePair<string, object> kv in PlayerPrefs.Dump()) Say(kv.Key + " = " + kv.Value); return true;
			case "quit": quit = true; return true;
		}
		return false;
	}

	/// <summary>
	/// Sends OnApplicationPause(true), runs a few frames, then resumes with false and a few more
	/// frames, unless the game asked to quit while paused.
	/// </summary>
	static void Pause()
	{
		Engine.Pause(true);
		Frames(few);
		if (Engine.quitRequested)
			return;
		Engine.Pause(false);
		Frames(few);
	}

	static float F(string s) { return float.Parse(s, inv); }

	static void Say(string s) { said.Append(s).Append('\n'); }

	static string Flush()
	{
		string s = said.ToString();
		said.Clear();
		return s;
	}

	/// <summary>
	/// Stops early as soon as the game requests quit.
	/// </summary>
	static void Frames(int n)
	{
		for (; n > 0 && !Engine.quitRequested; n--)
			Engine.Step();
	}

	/// <summary>
	/// Finds a collider with this name whose centre is on screen and touches there: touch Began
	/// with the mouse at that point for one frame, then mouse up and touch Ended for another, then
	/// a few frames to react.
	/// </summary>
	static void Tap(string name)
	{
		Collider hit = null, best = null;
		Vector3 at = Vector3.zero;
		foreach (Collider c in Live())
		{
			if (c.name != name)
				continue;
			Vector3 p;
			Collider first;
			if (!OnScreen(c, out p, out first))
				continue;
			// The first on-screen match is taken, and a later one replaces it only if that later
			// one is hit first by its own ray while the current pick is not; so of two "Play"
			// colliders, an uncovered one wins over a covered one.
			if (best == null || first == c && hit != best)
			{
				best = c;
				hit = first;
				at = p;
			}
		}
		if (best == null)
		{
			// Tells apart a name that exists but is off screen from one with no active enabled
			// collider.
			Say(Live().Any(c => c.name == name) ? name + " is off screen" : "no active collider named " + name);
			return;
		}
		// The tap still goes ahead, but the reply names what the ray actually reaches, or
		// "nothing".
		if (hit != best)
			Say("note: the touch lands on " + (hit != null ? hit.name : "nothing"));
		Vector2 s = new Vector2(at.x, at.y);
		Input.mousePosition = new Vector3(at.x, at.y, 0);
		Input.SetTouches(new Touch(s, TouchPhase.Began));
		Engine.Step();
		Input.mousePosition = new Vector3(at.x, at.y, 0);
		Input.SetMouseUp(0);
		Input.SetTouches(new Touch(s, TouchPhase.Ended));
		Engine.Step();
		Frames(few);
	}

	static void Stick(bool right, float dx, float dy, float seconds)
	{
		// The finger goes down 75% (right) or 25% (left) across the screen and 35% up, then holds
		// at origin plus (dx, dy); 1 second at the default 0.02 s frame gives 50 Moved frames.
		Vector2 o = new Vector2(Screen.width * (right ? 0.75f : 0.25f), Screen.height * 0.35f), m = o + new Vector2(dx, dy);
		Input.SetTouches(new Touch(o, TouchPhase.Began));
		Engine.Step();
		for (int n = (int)Math.Round(seconds / Engine.frameTime); n > 0 && !Engine.quitRequested; n--)
		{
			Input.SetTouches(new Touch(m, TouchPhase.Moved));
			Engine.Step();
		}
		Input.SetTouches(new Touch(m, TouchPhase.Ended));
		Engine.Step();
		Frames(few);
	}

	static void Room(string mode, string comment)
	{
		// A bare mode such as "2vs2" becomes "TankOfMini 2vs2"; modes ending in 2vs2 allow 4
		// players and all others 2, and the room is listed with 1 player in it.
		if (!mode.Contains(" ") && mode.Contains("vs"))
			mode = "TankOfMini " + mode;
		int limit = mode.EndsWith("2vs2") ? 4 : 2;
		MasterServer.ListRoom(mode, comment, 1, limit);
		Say("room listed: " + mode + " \"" + comment + "\" 1/" + limit);
	}

	/// <summary>
	/// Enabled colliders on objects active in the hierarchy, read lazily, so each enumeration sees
	/// the scene as it is then.
	/// </summary>
	static IEnumerable<Collider> Live()
	{
		foreach (GameObject g in Engine.SceneObjects())
			if (g.activeInHierarchy)
				foreach (Collider c in g.GetComponents<Collider>())
					if (c.enabled)
						yield return c;
	}

	/// <summary>
	/// Walks up from the transform and returns the first enabled camera found among an ancestor's
	/// own components or descendants, trying the lowest ancestor first, and falls back to
	/// Camera.main.
	/// </summary>
	static Camera CameraFor(Transform t)
	{
		for (; t != null; t = t.parent)
			foreach (Camera c in t.GetComponentsInChildren<Camera>())
				if (c.enabled)
					return c;
		return Camera.main;
	}

	/// <summary>
	/// Projects the box or sphere centre, or else the transform origin, to screen pixels. It
	/// returns false when the point is behind the camera (z &lt;= 0) or outside the screen. first
	/// is the collider the ray through that point hits, or null if it hits nothing.
	/// </summary>
	static bool OnScreen(Collider c, out Vector3 p, out Collider first)
	{
		first = null;
		p = Vector3.zero;
		Camera cam = CameraFor(c.transform);
		if (cam == null)
			return false;
		BoxCollider b = c as BoxCollider;
		SphereCollider s = c as SphereCollider;
		p = cam.WorldToScreenPoint(c.transform.TransformPoint(b != null ? b.center : s != null ? s.center : Vector3.zero));
		if (p.z <= 0 || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height)
			return false;
		RaycastHit h;
		if (Physics.Raycast(cam.ScreenPointToRay(p), out h))
			first = h.collider;
		return true;
	}

	/// <summary>
	/// The "buttons" list: names of colliders that are not triggers and have no Rigidbody, are on
	/// screen and are the first hit at their own centre, each name once.
	/// </summary>
	static List<string> Targets()
	{
		List<string> l = new List<string>();
		foreach (Collider c in Live())
		{
			Vector3 p;
			Collider first;
			if (!c.isTrigger && c.attachedRigidbody == null && OnScreen(c, out p, out first) && first == c && !l.Contains(c.name))
				l.Add(c.name);
		}
		return l;
	}

	static Dictionary<GameObject, State> Snap()
	{
		Dictionary<GameObject, State> d = new Dictionary<GameObject, State>();
		foreach (GameObject g in Engine.SceneObjects())
			d[g] = Of(g);
		return d;
	}

	static State Of(GameObject g)
	{
		State s = new State { self = g.activeSelf };
		exSpriteFont f = g.GetComponent<exSpriteFont>();
		if (f != null)
		{
			// A font whose text is null counts as "", so it only differs from objects that have no
			// font at all.
			s.text = f.text ?? "";
			s.color = f.topColor;
		}
		// Only a root object with a Rigidbody looks for a camera among its children, and only then
		// is it treated as a player.
		Camera cam = g.transform.parent == null && g.GetComponent<Rigidbody>() != null ? g.GetComponentInChildren<Camera>() : null;
		if (cam != null)
		{
			s.player = true;
			s.pos = g.transform.position;
			s.view = cam.transform.forward;
		}
		exSpriteBorder b = g.GetComponent<exSpriteBorder>();
		if (b != null && b.guiBorder != null)
			s.border = b.guiBorder.name;
		AudioSource a = g.GetComponent<AudioSource>();
		s.playing = a != null && a.isPlaying;
		Renderer r = g.GetComponent<Renderer>();
		s.tint = r != null ? Tint(r.sharedMaterial) : null;
		return s;
	}

	/// <summary>
	/// Writes the engine output lines, grouped with counts, then the per-object differences, the
	/// time scale and pref changes. After a scene load it writes the full list of texts and buttons
	/// instead of added objects.
	/// </summary>
	static void Report(Dictionary<GameObject, State> before, float scale, SortedDictionary<string, object> prefs)
	{
		List<string> lines = new List<string>(Engine.output);
		Engine.output.Clear();
		// GroupBy keeps first-appearance order; three identical lines print once with " (x3)".
		foreach (IGrouping<string, string> g in lines.GroupBy(l => l))
			Say(g.Key + (g.Count() > 1 ? " (x" + g.Count() + ")" : ""));
		bool loaded = lines.Any(l => l.StartsWith("scene: "));
		List<string> on = new List<string>(), off = new List<string>(), added = new List<string>(), borders = new List<string>(), gone = new List<string>(), changes = new List<string>();
		foreach (KeyValuePair<GameObject, State> kv in before)
		{
			GameObject g = kv.Key;
			State was = kv.Value;
			// A destroyed object is listed as gone only when no scene loaded and its parent is
			// null or still alive, so a destroyed subtree shows only its topmost object.
			if (!g)
			{
				Transform p = g.transform.parent;
				if (!loaded && (ReferenceEquals(p, null) || p))
					gone.Add(g.name);
				continue;
			}
			State now = Of(g);
			if (now.self != was.self)
				(now.self ? on : off).Add(g.name);
			if (now.text != was.text)
				changes.Add(g.name + ": \"" + was.text + "\" -> \"" + now.text + "\"");
			// Colour is compared only for objects that now have a font.
			if (now.text != null && now.color != was.color)
				changes.Add(g.name + " color: " + ColorName(was.color) + " -> " + ColorName(now.color));
			// Movement under 0.1 units and view changes under 0.01 are ignored as noise.
			if (now.player && was.player && (now.pos - was.pos).magnitude > 0.1f)
				changes.Add(g.name + " moved " + was.pos + " -> " + now.pos);
			if (now.player && was.player && (now.view - was.view).magnitude > 0.01f)
				changes.Add(g.name + " looks " + was.view + " -> " + now.view);
			if (now.border != was.border)
				borders.Add(g.name);
			if (now.playing != was.playing)
				changes.Add("sound " + g.name + (now.playing ? " playing" : " stopped"));
			if (now.tint != was.tint)
				changes.Add(g.name + " tint: " + (was.tint ?? "none") + " -> " + now.tint);
		}
		// A new object is listed only if it is a root or its parent existed before, so a new
		// subtree appears as its root alone.
		if (!loaded)
			foreach (GameObject g in Engine.SceneObjects())
				if (!before.ContainsKey(g) && (g.transform.parent == null || before.ContainsKey(g.transform.parent.gameObject)))
				{
					exSpriteFont f = g.GetComponent<exSpriteFont>();
					added.Add(g.name + (f != null && !string.IsNullOrEmpty(f.text) ? " \"" + f.text + "\"" : ""));
				}
		List(on, "on: ");
		List(off, "off: ");
		List(added, "+ ");
		List(gone, "- ");
		List(borders, "border set: ");
		foreach (string c in changes)
			Say(c);
		if (Time.timeScale != scale)
			Say("timeScale: " + scale.ToString(inv) + " -> " + Time.timeScale.ToString(inv));
		SortedDictionary<string, object> now2 = PlayerPrefs.Dump();
		// Lists prefs that are new or whose value differs by Equals.
		foreach (KeyValuePair<string, object> kv in now2)
		{
			object old;
			if (!prefs.TryGetValue(kv.Key, out old) || !Equals(old, kv.Value))
				Say("pref " + kv.Key + " = " + kv.Value);
		}
		foreach (string k in prefs.Keys)
			if (!now2.ContainsKey(k))
				Say("pref " + k + " deleted");
		if (!loaded)
			return;
		List<string> texts = new List<string>();
		foreach (GameObject g in Engine.SceneObjects())
		{
			exSpriteFont f = g.GetComponent<exSpriteFont>();
			if (f != null && g.activeInHierarchy && !string.IsNullOrEmpty(f.text))
				texts.Add(g.name + " \"" + f.text + "\"");
		}
		// At most 12 texts and 40 buttons are shown.
		List(texts, "texts: ", 12);
		List(Targets(), "buttons: ", 40);
	}

	/// <summary>
	/// Merges duplicates into "name x3" and shows the first `most` distinct entries; with 20
	/// distinct names and most 16, 16 are shown, then "... (20 in all)". That total counts raw
	/// names, duplicates included.
	/// </summary>
	static void List(List<string> names, string head, int most = 16)
	{
		if (names.Count == 0)
			return;
		IEnumerable<string> parts = names.GroupBy(n => n).Select(g => g.Key + (g.Count() > 1 ? " x" + g.Count() : ""));
		string s = string.Join(", ", parts.Take(most));
		if (parts.Count() > most)
			s += ", ... (" + names.Count + " in all)";
		Say(head + s);
	}

	/// <summary>
	/// Only exact red or white get a name; anything else is RGB to two decimals, with alpha left
	/// out.
	/// </summary>
	static string ColorName(Color c)
	{
		if (c == Color.red)
			return "red";
		if (c == Color.white)
			return "white";
		return "(" + c.r.ToString("0.##", inv) + ", " + c.g.ToString("0.##", inv) + ", " + c.b.ToString("0.##", inv) + ")";
	}

	/// <summary>
	/// Reads the material's non-public colors dictionary by reflection; Tint gives _TintColor as
	/// RGBA text, or null when there is no material or no such entry.
	/// </summary>
	static readonly FieldInfo colors = typeof(Material).GetField("colors", BindingFlags.NonPublic | BindingFlags.Instance);

	static string Tint(Material m)
	{
		Dictionary<string, Color> c = m != null ? (Dictionary<string, Color>)colors.GetValue(m) : null;
		Color t;
		return c != null && c.TryGetValue("_TintColor", out t) ? "(" + t.r.ToString("0.##", inv) + ", " + t.g.ToString("0.##", inv) + ", " + t.b.ToString("0.##", inv) + ", " + t.a.ToString("0.##", inv) + ")" : null;
	}

	/// <summary>
	/// Builds "Root/Child/Name" by prefixing each ancestor's name.
	/// </summary>
	static string PathOf(GameObject g)
	{
		string p = g.name;
		for (Transform t = g.transform.parent; t != null; t = t.parent)
			p = t.name + "/" + p;
		return p;
	}

	/// <summary>
	/// With no path, prints the tree of every root. Otherwise it picks an object whose full path
	/// equals the path or ends with "/" plus the path, preferring active ones. It prints that
	/// object's tag and layer, each component, and the component's public values.
	/// </summary>
	static void Show(string path)
	{
		List<GameObject> all = Engine.SceneObjects().ToList();
		if (path.Length == 0)
		{
			foreach (GameObject g in all)
				if (g.transform.parent == null)
					Tree(g.transform, "");
			return;
		}
		GameObject o = all.Where(g => PathOf(g) == path || PathOf(g).EndsWith("/" + path)).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
		if (o == null)
		{
			Say("no object " + path);
			return;
		}
		Say(PathOf(o) + (o.activeSelf ? "" : " [off]") + " tag " + o.tag + " layer " + o.layer);
		foreach (Component c in o.GetComponents<Component>())
		{
			Say("  " + c.GetType().Name + (c is Behaviour && !((Behaviour)c).enabled ? " [disabled]" : "")
				+ (c is Transform ? " position " + c.transform.position + " scale " + c.transform.localScale + " angles " + c.transform.eulerAngles : ""));
			if (c is Transform)
				continue;
			// Components outside any namespace and not from Unity's assembly count as game
			// scripts: only their fields are shown. Other components show readable, non-indexed
			// properties and fields declared below Component and Behaviour, without material.
			bool game = c.GetType().Namespace == null && c.GetType().Assembly != typeof(Object).Assembly;
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!game && (m.DeclaringType == typeof(Component) || m.DeclaringType == typeof(Behaviour) || !m.DeclaringType.IsSubclassOf(typeof(Component)) || m.Name == "material"))
					continue;
				object v;
				if (m is FieldInfo)
					v = ((FieldInfo)m).GetValue(c);
				else if (!game && m is PropertyInfo && ((PropertyInfo)m).GetIndexParameters().Length == 0 && ((PropertyInfo)m).CanRead)
					v = ((PropertyInfo)m).GetValue(c);
				else
					continue;
				// For game scripts, only fields reach this point, so the cast holds; fields
				// inherited from Unity classes are skipped.
				if (game && ((FieldInfo)m).DeclaringType.Assembly == typeof(Object).Assembly)
					continue;
				Say("    " + m.Name + " = " + Value(v));
			}
		}
	}

	static void Tree(Transform t, string indent)
	{
		GameObject g = t.gameObject;
		exSpriteFont f = g.GetComponent<exSpriteFont>();
		Vector3 p = t.position;
		// Positions print to one decimal, and each level of children is indented two more spaces.
		Say(indent + g.name + (g.activeSelf ? "" : " [off]") + " (" + p.x.ToString("0.#", inv) + ", " + p.y.ToString("0.#", inv) + ", " + p.z.ToString("0.#", inv) + ")" + (f != null ? " \"" + f.text + "\"" : ""));
		foreach (Transform c in t)
			Tree(c, indent + "  ");
	}

	static string Value(object v)
	{
		// Material is tested before Object because it is one. A destroyed or null Unity object
		// prints "null", floats get three decimals, and lists show their first 10 items and then
		// the total count.
		if (v is Material)
			return ((Material)v).name + (Tint((Material)v) != null ? " _TintColor " + Tint((Material)v) : "");
		if (v is Object)
			return (Object)v ? ((Object)v).name : "null";
		if (v == null)
			return "null";
		if (v is string)
			return "\"" + v + "\"";
		if (v is float)
			return ((float)v).ToString("0.###", inv);
		if (v is IList)
		{
			List<string> l = ((IList)v).Cast<object>().Select(Value).ToList();
			return "[" + string.Join(", ", l.Take(10)) + (l.Count > 10 ? ", ... " + l.Count : "") + "]";
		}
		return Convert.ToString(v, inv);
	}
}
