// Stands in for Unity's physics: colliders, Rigidbody, trigger messages, Physics.Raycast, Ray, RaycastHit, LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Collider : Component
	{
		internal static List<Collider> all = new List<Collider>();
		internal Vector3 min, max, c;
		internal float r;
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		internal override void Attached() { if (!go.dormant) all.Add(this); }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentT) { Rigidbody b = t.go.GetComponent<Rigidbody>(); if (b != null) return b; }
				return null;
			}
		}
		internal virtual void Bounds() { }
		internal bool Live { get { return !destroyed && enabled && go.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override void Bounds()
		{
			Transform t = transform;
			c = t.TransformPoint(center);
			r = -1;
			Quaternion q = t.rotation;
			Vector3 h = Vector3.Scale(size * 0.5f, t.lossyScale), ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward, e;
			e.x = Math.Abs(ax.x * h.x) + Math.Abs(ay.x * h.y) + Math.Abs(az.x * h.z);
			e.y = Math.Abs(ax.y * h.x) + Math.Abs(ay.y * h.y) + Math.Abs(az.y * h.z);
			e.z = Math.Abs(ax.z * h.x) + Math.Abs(ay.z * h.y) + Math.Abs(az.z * h.z);
			min = c - e;
			max = c + e;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override void Bounds()
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			c = t.TransformPoint(center);
			r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 e = new Vector3(r, r, r);
			min = c - e;
			max = c + e;
		}
	}

	public class Rigidbody : Component
	{
		internal static List<Rigidbody> all = new List<Rigidbody>();
		Vector3 accel;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float drag { get; set; }
		public float mass { get; set; } = 1;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public bool freezeRotation { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Vector3 centerOfMass { get; set; }
		internal override void Attached() { if (!go.dormant) all.Add(this); }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Force) accel += force / mass;
			else if (mode == ForceMode.Acceleration) accel += force;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
			else velocity += force;
		}
		void Land(float dy, float dt)
		{
			Vector3 p = transform.position;
			foreach (Collider c in Collider.all)
			{
				if (c.isTrigger || !c.Live || c.attachedRigidbody != null) continue;
				c.Bounds();
				// Solid contact here is only landing on the top face of the bounds of a static
				// non-trigger collider, with a fixed ground friction. Unlike Unity's physics,
				// bodies pass through every other collider and get no collision response.
				if (p.x < c.min.x || p.x > c.max.x || p.z < c.min.z || p.z > c.max.z || p.y >= c.max.y || p.y - dy < c.max.y - 0.5f) continue;
				p.y = c.max.y;
				transform.position = p;
				Vector3 h = new Vector3(velocity.x, 0, velocity.z);
				float slow = 9.81f * dt;
				velocity = h.magnitude > slow ? h - h.normalized * slow : Vector3.zero;
			}
		}
		internal void Step(float dt)
		{
			Vector3 v = velocity + accel * dt;
			accel = Vector3.zero;
			// Gravity is fixed at 9.81 straight down. Unity reads Physics.gravity instead.
			if (useGravity && !isKinematic) v.y -= 9.81f * dt;
			v *= Math.Max(0, 1 - drag * dt);
			RigidbodyConstraints k = constraints;
			if ((k & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((k & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((k & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			velocity = v;
			if (isKinematic) return;
			if (v.sqrMagnitude > 0) transform.position += v * dt;
			if (useGravity) Land(v.y * dt, dt);
			Vector3 w = angularVelocity;
			if (freezeRotation) return;
			if ((k & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0;
			if ((k & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0;
			if ((k & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0;
			if (w.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct LayerMask
	{
		/// <summary>
		/// Layer names come from this fixed table, so any other name gives -1. Unity reads the
		/// names from the project's layer settings.
		/// </summary>
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "FirePoint", "RayCast" };
		public int value;
		public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName); }
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.value = intVal; return m; }
	}

	public class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		internal static Dictionary<long, Collider[]> pairs = new Dictionary<long, Collider[]>();
		static List<Collider> live = new List<Collider>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			Collider.all.RemoveAll(c => c.destroyed);
			foreach (Collider c in Collider.all)
			{
				if (!c.Live || (layerMask & 1 << c.go.layer) == 0) continue;
				c.Bounds();
				// Boxes are hit at their axis-aligned bounds, which enclose the rotated box. Unity
				// tests the oriented box itself.
				float d = c.r >= 0 ? HitSphere(ray, c.c, c.r) : HitBox(ray, c.min, c.max);
				if (d >= 0 && d <= best) { best = d; hitInfo.collider = c; }
			}
			if (hitInfo.collider == null) return false;
			hitInfo.distance = best;
			hitInfo.point = ray.GetPoint(best);
			return true;
		}

		static float HitSphere(Ray ray, Vector3 c, float r)
		{
			Vector3 o = ray.origin - c;
			float b = Vector3.Dot(o, ray.direction), q = o.sqrMagnitude - r * r, disc = b * b - q;
			if (q <= 0 || disc < 0) return -1;
			float d = -b - (float)Math.Sqrt(disc);
			return d >= 0 ? d : -1;
		}

		static float HitBox(Ray ray, Vector3 min, Vector3 max)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z, d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
				float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
				if (o < lo || o > hi) inside = false;
				if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) return -1; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				near = Math.Max(near, t1);
				far = Math.Min(far, t2);
			}
			return inside || near > far || near < 0 ? -1 : near;
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a.r >= 0 && b.r >= 0) return (a.c - b.c).sqrMagnitude <= (a.r + b.r) * (a.r + b.r);
			// Two boxes whose axis-aligned bounds meet always count as overlapping. Unity tests
			// the exact oriented shapes.
			if (a.r < 0 && b.r < 0) return true;
			Collider s = a.r >= 0 ? a : b, x = a.r >= 0 ? b : a;
			Vector3 p = new Vector3(Mathf.Clamp(s.c.x, x.min.x, x.max.x), Mathf.Clamp(s.c.y, x.min.y, x.max.y), Mathf.Clamp(s.c.z, x.min.z, x.max.z));
			return (p - s.c).sqrMagnitude <= s.r * s.r;
		}

		internal static void Step(float dt)
		{
			Rigidbody.all.RemoveAll(b => b.destroyed);
			foreach (Rigidbody b in Rigidbody.all.ToArray()) if (!b.destroyed && b.go.activeInHierarchy) b.Step(dt);
			Collider.all.RemoveAll(c => c.destroyed);
			live.Clear();
			foreach (Collider c in Collider.all) if (c.Live) { c.Bounds(); live.Add(c); }
			Collider[] cs = live.ToArray();
			float[] keys = new float[cs.Length];
			for (int i = 0; i < cs.Length; i++) keys[i] = cs[i].min.x;
			Array.Sort(keys, cs);
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < cs.Length; i++)
			{
				Collider a = cs[i];
				Rigidbody ra = null;
				bool rad = false;
				for (int j = i + 1; j < cs.Length && keys[j] <= a.max.x; j++)
				{
					Collider b = cs[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if (b.min.y > a.max.y || b.max.y < a.min.y || b.min.z > a.max.z || b.max.z < a.min.z || !Overlap(a, b)) continue;
					if (!rad) { ra = a.attachedRigidbody; rad = true; }
					Rigidbody rb = b.attachedRigidbody;
					if (ra == null && rb == null || ra == rb) continue;
					now[a.id < b.id ? (long)a.id << 32 | (uint)b.id : (long)b.id << 32 | (uint)a.id] = a.id < b.id ? new[] { a, b } : new[] { b, a };
				}
			}
			Dictionary<long, Collider[]> old = pairs;
			pairs = now;
			foreach (KeyValuePair<long, Collider[]> p in now) Send(p.Value, old.ContainsKey(p.Key) ? 6 : 5);
			foreach (KeyValuePair<long, Collider[]> p in old) if (!now.ContainsKey(p.Key) && p.Value[0].Live && p.Value[1].Live) Send(p.Value, 7);
		}

		static void Send(Collider[] p, int message)
		{
			for (int i = 0; i < 2; i++)
			{
				Collider me = p[i], other = p[1 - i];
				if (!me.Live || !other.Live) return;
				Rigidbody rb = me.attachedRigidbody;
				SendTo(me.go, message, other);
				if (rb != null && rb.go != me.go) SendTo(rb.go, message, other);
			}
		}

		static void SendTo(GameObject g, int message, Collider other)
		{
			object[] args = null;
			foreach (Component c in g.comps.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && mb.kind != null && mb.kind[message] != null) Engine.Invoke(mb, mb.kind[message], args ?? (args = new object[] { other }));
			}
		}
	}
}
