// Stands in for Unity's built-in components and assets: Camera, Renderer, Material, Mesh, Texture, Light, audio, Animation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		internal static List<Camera> all = new List<Camera>();
		public float orthographicSize = 10;
		internal override void Attached() { if (!go.dormant) all.Add(this); }
		public static Camera main
		{
			get
			{
				all.RemoveAll(c => c.destroyed);
				foreach (Camera c in all) if (c.enabled && c.go.tag == "MainCamera" && c.go.activeInHierarchy) return c;
				return null;
			}
		}
		/// <summary>
		/// Every camera projects orthographically here, with orthographicSize as half the screen
		/// height in world units. Unity does so only for orthographic cameras.
		/// </summary>
		float Unit { get { return orthographicSize / (Screen.height * 0.5f); } }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward); }
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Transform t = transform;
			return t.position + t.right * ((position.x - Screen.width * 0.5f) * Unit) + t.up * ((position.y - Screen.height * 0.5f) * Unit) + t.forward * position.z;
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 d = position - t.position;
			return new Vector3(Vector3.Dot(d, t.right) / Unit + Screen.width * 0.5f, Vector3.Dot(d, t.up) / Unit + Screen.height * 0.5f, Vector3.Dot(d, t.forward));
		}
	}

	public class Renderer : Component
	{
		Material shared;
		[System.NonSerialized] bool instanced;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }
		public Material material
		{
			get
			{
				if (!instanced) { shared = shared == null ? new Material("Default-Material") : new Material(shared); instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Mesh : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public int renderQueue { get; set; } = 2000;
		Material() { }
		internal Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name + " (Instance)";
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			renderQueue = source.renderQueue;
			colors = new Dictionary<string, Color>(source.colors);
		}
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
	}

	public class Light : Behaviour
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play plays nothing, and isPlaying stays true until Stop. In Unity it turns false once a
		/// non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Animation : Behaviour, IEnumerable
	{
		/// <summary>
		/// Animates nothing and always returns true. Unity returns false when there is no such
		/// clip.
		/// </summary>
		public bool Play(string animation) { return true; }
		public IEnumerator GetEnumerator() { return new object[0].GetEnumerator(); }
	}
}
