// Stands in for the Unity player: the host API that registers scenes and prefabs and runs the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float frameTime = 0.02f;
		public static bool echo, quitRequested;
		public static List<string> output = new List<string>();
		public static event Action resetting;
		internal static event Action frameEnd;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>(), startQueue = new List<MonoBehaviour>(), pending = new List<MonoBehaviour>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static List<Inv> invokes = new List<Inv>();
		static List<Routine> routines = new List<Routine>();
		internal static int prefabDepth, deferDepth;
		internal static string nextLevel;
		static bool anyDestroyed;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly string[] levels = { "Logo", "MainMenu", "Loading", "Modern", "EndMenu", "Modern Local", "VSPCMenu", "EndMenu Local", "RealTank_Modern" };
		static readonly object[] none = new object[0];
		static readonly string[] phases = { "Start", "FixedUpdate", "Update", "LateUpdate", "OnGUI", "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit" };
		static Dictionary<Type, MethodInfo[]> kinds = new Dictionary<Type, MethodInfo[]>();
		static Dictionary<ValueTuple<Type, string, int>, MethodInfo> methods = new Dictionary<ValueTuple<Type, string, int>, MethodInfo>();
		static Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

		internal class Inv { public MonoBehaviour mb; public string name; public float due, rate; public bool dead; }
		class Routine { public MonoBehaviour mb; public IEnumerator e; public object wait; public float until; public Coroutine handle; }

		public static void Output(string line)
		{
			output.Add(line);
			if (echo) Console.WriteLine(line);
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			GameObject go;
			if (prefabs.TryGetValue(name, out go) && go) return go;
			prefabDepth++;
			try { go = new GameObject(name); build(go); }
			finally { prefabDepth--; }
			return prefabs[name] = go;
		}

		public static void Start(string firstScene)
		{
			Reset();
			LoadNow(firstScene);
		}

		public static void Step()
		{
			Time.Advance(frameTime);
			float dt = Time.deltaTime;
			RunStarts();
			if (dt > 0)
			{
				// FixedUpdate and physics run exactly once per frame, with the frame's delta;
				// Unity runs them on a fixed timestep, zero or more times per frame.
				Phase(1);
				Physics.Step(dt);
				RunStarts();
			}
			Phase(2);
			RunInvokes();
			RunRoutines();
			Phase(3);
			Phase(4);
			GUILayout.EndFrame();
			if (frameEnd != null) frameEnd();
			while (true)
			{
				List<KeyValuePair<Object, float>> due = destroyQueue.FindAll(d => d.Value <= Time.time);
				if (due.Count == 0) break;
				destroyQueue.RemoveAll(d => d.Value <= Time.time);
				foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
			}
			if (nextLevel != null)
			{
				string level = nextLevel;
				nextLevel = null;
				LoadNow(level);
			}
			Compact();
			Input.EndFrame();
			PlayerPrefs.Flush();
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / frameTime); n > 0 && !quitRequested; n--) Step();
		}

		public static IEnumerable<GameObject> SceneObjects() { return objects.FindAll(g => !g.destroyed); }

		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); startQueue.Clear(); pending.Clear(); destroyQueue.Clear(); invokes.Clear(); routines.Clear();
			prefabs.Clear();
			prefabDepth = deferDepth = 0;
			nextLevel = null;
			quitRequested = false;
			output.Clear();
			Time.Reset();
			Input.EndFrame();
			GUILayout.Reset();
			PlayerPrefs.Reset();
			Resources.cache.Clear();
			Physics.pairs.Clear();
			Camera.all.Clear();
			Collider.all.Clear();
			Rigidbody.all.Clear();
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
			TouchScreenKeyboard.current = null;
			// Random is reseeded with 1 on every reset, so runs repeat exactly; Unity seeds it
			// from an arbitrary value at startup.
			Random.rng = new System.Random(1);
			if (resetting != null) resetting();
		}

		public static void Broadcast(string method, params object[] args)
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour && !c.destroyed) Call(c, method, args);
			}
		}

		internal static bool CallMethod(Component target, string method, object[] args) { return Call(target, method, args ?? none); }

		internal static string SceneName(int index) { return index >= 0 && index < levels.Length ? levels[index] : null; }

		static void LoadNow(string name)
		{
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed && g.transform.parentT == null && !g.keep) Kill(g);
			Compact();
			Application.loadedLevelName = name;
			Application.loadedLevel = Array.IndexOf(levels, name);
			Time.LevelLoaded();
			Output("scene: " + name);
			Action build;
			if (name == null || !scenes.TryGetValue(name, out build)) { Output("error: scene " + name + " is not registered"); return; }
			deferDepth++;
			try { build(); }
			catch (Exception ex) { Error("scene", name, ex); }
			finally { EndDefer(); }
			Broadcast("OnLevelWasLoaded", Application.loadedLevel);
		}

		static void Compact()
		{
			if (!anyDestroyed) return;
			anyDestroyed = false;
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		internal static void EndDefer()
		{
			if (--deferDepth > 0) return;
			while (pending.Count > 0)
			{
				MonoBehaviour[] list = pending.ToArray();
				pending.Clear();
				foreach (MonoBehaviour mb in list) if (!mb.destroyed && !mb.go.dormant && mb.go.activeInHierarchy) Awake(mb);
			}
		}

		internal static void Added(Component c)
		{
			c.Attached();
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c.go.dormant) return;
			if (deferDepth > 0) pending.Add(mb);
			else if (c.go.activeInHierarchy) Awake(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			MethodInfo[] k;
			if (!kinds.TryGetValue(mb.GetType(), out k))
			{
				k = new MethodInfo[phases.Length];
				for (int i = 0; i < k.Length; i++) k[i] = Method(mb.GetType(), phases[i], i < 5 ? 0 : 1);
				kinds[mb.GetType()] = k;
			}
			mb.kind = k;
			behaviours.Add(mb);
			startQueue.Add(mb);
			Call(mb, "Awake");
			if (mb.on && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			if (g.dormant) return;
			foreach (Component c in g.comps.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (nowActive && !mb.awoken) { if (deferDepth > 0) pending.Add(mb); else Awake(mb); }
				else if (mb.awoken && mb.on) Call(mb, nowActive ? "OnEnable" : "OnDisable");
			}
			foreach (Transform ch in Kids(g)) if (ch.go.self) ActiveChanged(ch.go, nowActive);
		}

		static Transform[] Kids(GameObject g) { return g.transform.children.ToArray(); }

		static void RunStarts()
		{
			for (int i = 0; i < startQueue.Count; i++)
			{
				MonoBehaviour mb = startQueue[i];
				if (!mb.destroyed && (!mb.on || !mb.go.activeInHierarchy)) continue;
				startQueue.RemoveAt(i--);
				if (mb.destroyed) continue;
				mb.started = true;
				if (mb.kind[0] != null) Invoke(mb, mb.kind[0], none);
			}
		}

		static void Phase(int p)
		{
			for (int i = 0, n = behaviours.Count; i < n; i++)
			{
				MonoBehaviour mb = behaviours[i];
				MethodInfo m = mb.kind[p];
				if (m != null && mb.started && mb.on && !mb.destroyed && mb.go.activeInHierarchy) Invoke(mb, m, none);
			}
		}

		static void RunInvokes()
		{
			for (int i = 0, n = invokes.Count; i < n; i++)
			{
				Inv v = invokes[i];
				if (v.dead || v.due > Time.time) continue;
				if (v.mb.destroyed) { v.dead = true; continue; }
				if (v.rate < 0) v.dead = true;
				else v.due += Math.Max(v.rate, 0.0001f);
				if (!Call(v.mb, v.name)) Output("error: Trying to Invoke method: " + v.mb.GetType().Name + "." + v.name + " couldn't be called.");
			}
			invokes.RemoveAll(v => v.dead);
		}

		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e)
		{
			Routine r = new Routine { mb = mb, e = e, handle = new Coroutine() };
			if (!mb.go.activeInHierarchy) { Output("error: Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!"); r.handle.done = true; }
			else Advance(r);
			if (!r.handle.done) routines.Add(r);
			return r.handle;
		}

		static void Advance(Routine r)
		{
			bool more;
			try { more = r.e.MoveNext(); }
			catch (Exception ex) { Error(r.mb.GetType().Name, r.e.GetType().Name, ex); more = false; }
			if (!more) { r.handle.done = true; return; }
			r.wait = r.e.Current;
			if (r.wait is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)r.wait).seconds;
			else if (r.wait is IEnumerator) r.wait = StartRoutine(r.mb, (IEnumerator)r.wait);
		}

		static void RunRoutines()
		{
			for (int i = 0, n = routines.Count; i < n; i++)
			{
				Routine r = routines[i];
				if (r.handle.done) continue;
				if (r.mb.destroyed || !r.mb.go.activeInHierarchy) { r.handle.done = true; continue; }
				if (r.wait is WaitForSeconds ? Time.time < r.until : r.wait is YieldInstruction && ((YieldInstruction)r.wait).keepWaiting) continue;
				Advance(r);
			}
			routines.RemoveAll(r => r.handle.done);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null)
			{
				if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
				Kill(g);
			}
			else if (c != null)
			{
				// Destroying a Transform is silently ignored here; Unity also refuses, but it logs
				// an error.
				if (c is Transform) return;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken) Bye(mb, c.go.activeInHierarchy);
				c.destroyed = true;
				c.go.comps.Remove(c);
				anyDestroyed = true;
			}
			else o.destroyed = true;
		}

		static void Bye(MonoBehaviour mb, bool active)
		{
			if (active && mb.on) Call(mb, "OnDisable");
			Call(mb, "OnDestroy");
		}

		static void Kill(GameObject g)
		{
			bool act = g.activeInHierarchy;
			foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) Bye((MonoBehaviour)c, act);
			foreach (Transform ch in Kids(g)) Kill(ch.go);
			foreach (Component c in g.comps) c.destroyed = true;
			g.destroyed = anyDestroyed = true;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) { Object o = original.Copy(); o.name = original.name + "(Clone)"; return o; }
			deferDepth++;
			try
			{
				Dictionary<Object, Object> map = new Dictionary<Object, Object>();
				List<Component> added = new List<Component>();
				GameObject root = CopyTree(src, null, map, added);
				foreach (Component c in added) CopyFields(c, map);
				root.name = src.name + "(Clone)";
				Transform rt = root.transform;
				rt.localPosition = position ?? src.transform.position;
				rt.localRotation = position.HasValue ? rotation : src.transform.rotation;
				foreach (Component c in added) Added((Component)map[c]);
				return map[original];
			}
			finally { EndDefer(); }
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<Component> added)
		{
			GameObject g = new GameObject(s.name);
			g.tag = s.tag;
			g.layer = s.layer;
			g.self = s.self;
			map[s] = g;
			map[s.transform] = g.transform;
			Transform t = g.transform, st = s.transform;
			t.parentT = parent;
			if (parent != null) parent.children.Add(t);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in s.comps)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.comps.Add(n);
				map[c] = n;
				added.Add(c);
			}
			foreach (Transform ch in st.children) CopyTree(ch.go, t, map, added);
			return g;
		}

		static void CopyFields(Component s, Dictionary<Object, Object> map)
		{
			Component d = (Component)map[s];
			if (s is Behaviour) ((Behaviour)d).on = ((Behaviour)s).on;
			FieldInfo[] fs;
			if (!fields.TryGetValue(s.GetType(), out fs))
			{
				List<FieldInfo> l = new List<FieldInfo>();
				for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) if (!f.IsNotSerialized) l.Add(f);
				fields[s.GetType()] = fs = l.ToArray();
			}
			foreach (FieldInfo f in fs) f.SetValue(d, Remap(f.GetValue(s), f.GetValue(d), map));
		}

		static object Remap(object v, object fresh, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object n;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out n) ? n : o;
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array c = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) c.SetValue(Remap(a.GetValue(i), null, map), i);
				return c;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) c.Add(Remap(e, null, map));
				return c;
			}
			// Collections that are neither arrays nor generic lists keep the clone's own fresh
			// value. Without one, the clone shares the original's reference, and only an ArrayList
			// is copied.
			if (v is ICollection) return fresh ?? (v is ArrayList ? new ArrayList((ArrayList)v) : v);
			return v;
		}

		static MethodInfo Method(Type type, string name, int argc)
		{
			ValueTuple<Type, string, int> key = ValueTuple.Create(type, name, argc);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == argc && !mi.ContainsGenericParameters) { m = mi; break; }
			return methods[key] = m;
		}

		internal static bool Call(Component target, string method, params object[] args)
		{
			MethodInfo m = Method(target.GetType(), method, args.Length);
			if (m == null && args.Length > 0 && (m = Method(target.GetType(), method, 0)) != null) args = none;
			if (m == null) return false;
			Invoke(target, m, args);
			return true;
		}

		internal static void Invoke(Component target, MethodInfo m, object[] args)
		{
			try
			{
				if (args.Length > 0) args = Fit(m.GetParameters(), args);
				IEnumerator e = m.Invoke(target, args) as IEnumerator;
				if (e != null && target is MonoBehaviour && !target.destroyed) StartRoutine((MonoBehaviour)target, e);
			}
			catch (TargetInvocationException ex) { Error(target.GetType().Name, m.Name, ex.InnerException); }
			catch (Exception ex) { Error(target.GetType().Name, m.Name, ex); }
		}

		static object[] Fit(ParameterInfo[] ps, object[] args)
		{
			object[] r = null;
			for (int i = 0; i < ps.Length; i++)
			{
				Type pt = ps[i].ParameterType;
				if (args[i] == null || pt.IsInstanceOfType(args[i]) || !(args[i] is IConvertible) || !(pt.IsPrimitive || pt.IsEnum || pt == typeof(string))) continue;
				if (r == null) r = (object[])args.Clone();
				r[i] = pt.IsEnum ? Enum.ToObject(pt, args[i]) : Convert.ChangeType(args[i], pt, System.Globalization.CultureInfo.InvariantCulture);
			}
			return r ?? args;
		}

		static void Error(string type, string method, Exception ex)
		{
			string st = ex.StackTrace ?? "";
			int nl = st.IndexOf('\n');
			Output("error: " + type + "." + method + ": " + ex.GetType().Name + ": " + ex.Message + " | " + (nl < 0 ? st : st.Substring(0, nl)).Trim());
		}
	}
}
