// What a scene file holds, made in code: objects with a renderer and a collider, the game's
// components, and inspector fields that the builders leave unset filled with plain child objects.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GameHost
{
	public class Kit
	{
		public Camera main, hud;
		readonly Dictionary<Type, Component> scene = new Dictionary<Type, Component>();
		readonly HashSet<Component> filled = new HashSet<Component>();
		readonly List<GameObject> roots = new List<GameObject>();

		/// <summary>An object with a blank renderer and a collider, so it can be seen and touched.</summary>
		public GameObject Part(string name, Transform parent = null)
		{
			GameObject go = parent == null ? Root(name) : new GameObject(name);
			if (parent != null) { go.transform.parent = parent; go.transform.localPosition = Vector3.zero; }
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material(name);
			go.AddComponent<BoxCollider>();
			return go;
		}

		public GameObject Root(string name)
		{
			GameObject go = new GameObject(name);
			roots.Add(go);
			return go;
		}

		/// <summary>A component of the scene; inspector fields of its type elsewhere point at it.</summary>
		public T Add<T>(GameObject go) where T : Component
		{
			T c = go.AddComponent<T>();
			if (!scene.ContainsKey(typeof(T))) scene[typeof(T)] = c;
			return c;
		}

		public T Single<T>(string name, Transform parent = null) where T : Component { return Add<T>(Part(name, parent)); }

		public void Cameras()
		{
			GameObject m = Root("Main Camera");
			m.tag = "MainCamera";
			main = Add<Camera>(m);
			m.transform.position = new Vector3(0, 1, -10);
			GameObject h = Root("HudCam");
			hud = h.AddComponent<Camera>();
			hud.orthographic = true;
			h.transform.position = new Vector3(0, 0, -20);
		}

		public void Input()
		{
			GameObject go = Root("Input");
			go.AddComponent<CursorUtils>();
			go.AddComponent<InteractionUtils>();
			go.AddComponent<SwipeDetect>();
		}

		/// <summary>A prefab: an asset tree with its components, its fields filled; Instantiate copies it.</summary>
		public GameObject Prefab(string name, params Type[] components) { return Prefab(name, null, components); }

		/// <summary>A prefab whose parts (what goes with its components) are added before every field
		/// still unset is filled.</summary>
		public GameObject Prefab(string name, Action<GameObject> parts, params Type[] components)
		{
			GameObject go = Part(name);
			roots.Remove(go);
			foreach (Type t in components) go.AddComponent(t);
			if (parts != null) parts(go);
			foreach (MonoBehaviour c in go.GetComponentsInChildren<MonoBehaviour>(true)) Fill(c);
			return Engine.Asset(go);
		}

		/// <summary>Fills every inspector field still unset on the scene's components, inactive ones too.</summary>
		public void FillAll()
		{
			foreach (GameObject root in roots.ToArray())
				foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>(true)) Fill(c);
		}

		public void Fill(Component c)
		{
			if (!filled.Add(c)) return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.DeclaringType.Assembly == typeof(Object).Assembly || f.IsDefined(typeof(HideInInspector), false)) continue;
				object v = f.GetValue(c);
				if (f.FieldType.IsArray)
				{
					Type e = f.FieldType.GetElementType();
					if (v != null && ((Array)v).Length > 0 || e != typeof(GameObject) && !typeof(Component).IsAssignableFrom(e)) continue;
					Array a = Array.CreateInstance(e, 3);
					for (int i = 0; i < 3; i++) a.SetValue(Make(e, f.Name + i, c), i);
					f.SetValue(c, a);
				}
				else if (v == null || v is Object && (Object)v == null)
				{
					object made = Make(f.FieldType, f.Name, c);
					if (made != null) f.SetValue(c, made);
				}
			}
		}

		object Make(Type t, string name, Component owner)
		{
			if (t == typeof(GameObject)) return Part(name, owner.transform);
			if (t == typeof(Camera)) return name.ToLower().Contains("hud") ? hud : main;
			if (typeof(Component).IsAssignableFrom(t))
			{
				Component existing;
				if (scene.TryGetValue(t, out existing)) return existing;
				Component made = Part(name, owner.transform).AddComponent(t);
				Fill(made);
				return made;
			}
			if (t == typeof(AudioClip)) return new AudioClip { name = name };
			if (t == typeof(Material)) return new Material(name);
			if (t == typeof(Font)) return new Font { name = name };
			if (t == typeof(Texture) || t == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
			return null;
		}

		/// <summary>A named path of the iTweenPath stand-in.</summary>
		public void Path(string name, params Vector3[] nodes)
		{
			iTweenPath p = Root(name).AddComponent<iTweenPath>();
			p.pathName = name;
			p.nodes = new List<Vector3>(nodes);
		}
	}
}
