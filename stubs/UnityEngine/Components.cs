// Stand-in for the Unity engine's built-in components and assets (renderers, materials, meshes,
// colliders, cameras, audio, particles, text, textures): nothing is drawn or heard; each remembers
// what was set, and colliders and cameras do the geometry the game relies on.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = new Material[0];
		[NonSerialized] bool instanced;

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { shared = new[] { value }; instanced = false; }
		}
		public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = (Material[])value.Clone(); instanced = false; } }
		// As in the engine, reading material(s) gives this renderer its own copies.
		public Material material
		{
			get { Own(); return sharedMaterial; }
			set { sharedMaterial = value; instanced = true; }
		}
		public Material[] materials
		{
			get { Own(); return sharedMaterials; }
			set { sharedMaterials = value; instanced = true; }
		}
		void Own()
		{
			if (instanced) return;
			for (int i = 0; i < shared.Length; i++) if (shared[i] != null) shared[i] = new Material(shared[i]);
			instanced = true;
		}
		/// <summary>
		/// A box at the transform's position sized by lossyScale, whatever mesh is drawn; Unity's
		/// renderer bounds enclose the mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);
		public Material(Material source)
		{
			name = source.name;
			foreach (KeyValuePair<string, object> p in source.props) props[p.Key] = p.Value;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
		}
		public Material(string name) { this.name = name; props["_Color"] = Color.white; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { object t; return props.TryGetValue("_MainTex", out t) ? (Texture)t : null; } set { props["_MainTex"] = value; } }
		public bool HasProperty(string prop) { return props.ContainsKey(prop); }
		public Color GetColor(string prop) { object c; return props.TryGetValue(prop, out c) && c is Color ? (Color)c : Color.clear; }
		public void SetColor(string prop, Color c) { props[prop] = c; }
		public float GetFloat(string prop) { object f; return props.TryGetValue(prop, out f) && f is float ? (float)f : 0f; }
		public void SetFloat(string prop, float f) { props[prop] = f; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public void Clear() { vertices = new Vector3[0]; colors = new Color[0]; triangles = new int[0]; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		// The box the collider covers: its center and size scaled and placed by its transform.
		public Vector3 center = Vector3.zero, size = Vector3.one;
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// Size is scaled but not rotated, so a turned box keeps its unturned extents;
				// Unity's collider bounds enclose the rotated shape.
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)));
			}
		}
	}
	public class BoxCollider : Collider { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f;
		public bool orthographic;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy) { Camera c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				return null;
			}
		}
		float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0); }
		// A plain projection: the camera looks along its forward axis; screen centre is the view axis.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = HalfHeight(p.z), aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((p.x / Screen.width * 2f - 1f) * h * aspect, (p.y / Screen.height * 2f - 1f) * h, p.z);
			return transform.position + transform.rotation * local;
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, orthographic ? 0f : 1f));
			// The perspective ray starts at the camera, not on the near clip plane as in Unity.
			return orthographic ? new Ray(near, transform.forward) : new Ray(transform.position, near - transform.position);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop or Pause, even after a clip would have ended, unlike
		/// Unity.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void PlayScheduled(double time) { Play(); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		/// <summary>The last clip started with PlayOneShot, for the tests.</summary>
		public AudioClip lastOneShot;
		public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { lastOneShot = oneShot; }
	}
	public static class AudioListener
	{
		public static float volume = 1f;
	}
	public static class AudioSettings
	{
		public static double dspTime { get { return Time.realtimeSinceStartup; } }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public int emitted;
		public void Emit() { emitted++; }
	}
	public class ParticleSystem : Component
	{
		public struct Particle { public Vector3 position; public float lifetime; }
		readonly List<Particle> particles = new List<Particle>();
		public float startLifetime = 1f;
		/// <summary>
		/// Emitted particles sit at the origin and never age or die.
		/// </summary>
		public void Emit(int count) { for (int i = 0; i < count; i++) particles.Add(new Particle { lifetime = startLifetime }); }
		public void Clear() { particles.Clear(); }
		public int GetParticles(Particle[] into)
		{
			int n = Math.Min(into.Length, particles.Count);
			particles.CopyTo(0, into, 0, n);
			return n;
		}
		public void SetParticles(Particle[] from, int size) { particles.Clear(); for (int i = 0; i < size; i++) particles.Add(from[i]); }
	}

	public class Font : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Any non-empty data counts as loaded; nothing is decoded and width and height stay as
		/// they were, unlike Unity.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
	}
	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string name, string text) { this.name = name; this.text = text; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
	}
	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material;
	}
}
