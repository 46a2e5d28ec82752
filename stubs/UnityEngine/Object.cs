// Stands in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject, Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }
		internal Object Copy() { Object o = (Object)MemberwiseClone(); o.id = ++nextId; return o; }
		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o == null ? destroyed : o is Object && this == (Object)o; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public static Object Instantiate(Object original) { return Engine.Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.keep = true;
		}
	}

	public class ScriptableObject : Object
	{
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool self = true, dormant, keep;
		readonly Transform _transform;
		string _tag = "Untagged";
		public int layer;
		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			dormant = Engine.prefabDepth > 0;
			_transform = new Transform();
			_transform.go = this;
			comps.Add(_transform);
			if (!dormant) Engine.objects.Add(this);
		}
		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub, while Unity throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get { return _tag; } set { _tag = value; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (_transform.parentT == null || _transform.parentT.go.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			if (activeInHierarchy != was) Engine.ActiveChanged(this, !was);
		}
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
		public T GetComponent<T>() where T : Component
		{
			for (int i = 0; i < comps.Count; i++) { T c = comps[i] as T; if (c != null) return c; }
			return null;
		}
		public Component GetComponent(Type type)
		{
			for (int i = 0; i < comps.Count; i++) if (type.IsInstanceOfType(comps[i])) return comps[i];
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			List<T> l = new List<T>();
			foreach (Component c in comps) if (c is T) l.Add((T)c);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			if (!self) return null;
			T c = GetComponent<T>();
			if (c != null) return c;
			foreach (Transform t in _transform.children) if ((c = t.go.GetComponentInChildren<T>()) != null) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> l = new List<T>();
			Collect(l);
			return l.ToArray();
		}
		void Collect<T>(List<T> l) where T : Component
		{
			if (!self) return;
			foreach (Component c in comps) if (c is T) l.Add((T)c);
			foreach (Transform t in _transform.children) t.go.Collect(l);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return _transform;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			comps.Add(c);
			Engine.Added(c);
			return c;
		}
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			int last = path.Length - 1;
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || go.name != path[last] || !go.activeInHierarchy) continue;
				Transform t = go._transform;
				int i = last - 1;
				for (; i >= 0 && path[i] != ""; i--) { t = t.parentT; if (t == null || t.name != path[i]) break; }
				if (i < 0 || (path[i] == "" && t.parentT == null)) return go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws. Only
			// objects registered in Engine.objects are searched, so objects built as dormant are
			// never found.
			foreach (GameObject go in Engine.objects) if (!go.destroyed && go._tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal virtual void Attached() { }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool active { get { return go.active; } set { go.active = value; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public NetworkView networkView { get { return go.networkView; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && go.activeInHierarchy) Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal System.Reflection.MethodInfo[] kind;
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Inv { mb = this, name = methodName, due = Time.time + time, rate = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Inv { mb = this, name = methodName, due = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke() { foreach (Engine.Inv i in Engine.invokes) if (i.mb == this) i.dead = true; }
		public void CancelInvoke(string methodName) { foreach (Engine.Inv i in Engine.invokes) if (i.mb == this && i.name == methodName) i.dead = true; }
		public bool IsInvoking(string methodName)
		{
			foreach (Engine.Inv i in Engine.invokes) if (i.mb == this && !i.dead && i.name == methodName) return true;
			return false;
		}
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Quaternion _localRotation = Quaternion.identity;
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value.Norm(); } }
		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (value == parentT) return;
				for (Transform t = value; t != null; t = t.parentT) if (t == this) return;
				Vector3 pos = position, sc = lossyScale;
				Quaternion rot = rotation;
				bool was = go.activeInHierarchy;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = pos;
				rotation = rot;
				if (value != null) { Vector3 p = value.lossyScale; sc = new Vector3(Div(sc.x, p.x), Div(sc.y, p.y), Div(sc.z, p.z)); }
				localScale = sc;
				if (go.activeInHierarchy != was) Engine.ActiveChanged(go, !was);
			}
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? _localRotation : parentT.rotation * _localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + _localRotation * Vector3.Scale(localScale, p);
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(_localRotation) * (p - localPosition), s = localScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = _localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
		}
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if ((t = next) == null) return null;
			}
			return t;
		}
	}
}
