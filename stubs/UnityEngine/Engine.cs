// Stand-in for the Unity engine's player loop, scene loading and Instantiate. Not part of the engine's
// API: the host and the tests call Engine.Reset, Engine.AddScene and Engine.Step to run the game, and
// Engine.Pause when the app leaves or reopens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		internal class Pending { public MonoBehaviour owner; public string method; public float time; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly HashSet<long> touching = new HashSet<long>();
		static List<Component> batch;
		static int pendingLevel = -1;

		/// <summary>Exceptions the game's scripts threw; the engine logs them and goes on, as the real one does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool QuitRequested { get; internal set; }
		public static int FrameCount { get; private set; }

		/// <summary>A fresh engine: no objects, time zero, PlayerPrefs loaded from the given folder.</summary>
		public static void Reset(string persistentDataPath)
		{
			// The last engine's objects go as a closing scene does (OnDestroy runs), so the game's
			// static instances compare equal to null and no handler of theirs stays subscribed.
			batch = null;
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects = new List<GameObject>(); behaviours = new List<MonoBehaviour>();
			coroutines = new List<Coroutine>(); invokes = new List<Pending>();
			destroyQueue = new List<KeyValuePair<Object, float>>();
			scenes.Clear(); touching.Clear(); Exceptions.Clear();
			pendingLevel = -1; QuitRequested = false; FrameCount = 0;
			Time.Reset(); Input.Reset(); GUILayout.Reset(); Debug.History.Clear(); Resources.Reset(); AudioListener.volume = 1f;
			Application.persistentDataPath = persistentDataPath;
			Application.systemLanguage = Application.Language(Environment.GetEnvironmentVariable("LANG"));
			Application.loadedLevel = -1;
			PlayerPrefs.Load();
		}

		/// <summary>Registers a scene builder; scenes are numbered in the order they are added.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Loads a scene at once, as the player does for the first scene.</summary>
		public static void LoadScene(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			destroyQueue.RemoveAll(p => p.Key.destroyed);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Build(scenes[index].Value);
		}

		/// <summary>Runs code that makes objects as a scene file or Instantiate does: every component is
		/// in place, fields set, before the first Awake.</summary>
		public static void Build(Action build)
		{
			List<Component> outer = batch;
			batch = new List<Component>();
			List<Component> mine = batch;
			try { build(); }
			finally { batch = outer; }
			foreach (Component c in mine) Added(c);
		}

		/// <summary>Marks an object tree as an asset (a prefab): not in the scene, never awake or updated,
		/// but Instantiate copies it into the scene.</summary>
		public static GameObject Asset(GameObject go)
		{
			go.asset = true;
			objects.Remove(go);
			foreach (Component c in go.components) if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
			foreach (Transform t in go.transform) Asset(t.gameObject);
			return go;
		}

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
		internal static void RequestLevel(int index)
		{
			if (index < 0 || index >= scenes.Count) Debug.LogError("Level " + index + " is not in the build");
			else pendingLevel = index;
		}

		/// <summary>One frame with the fixed delta.</summary>
		public static void Step()
		{
			FrameCount++;
			Time.Advance(FrameTime);
			Input.NextFrame();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.awoken && Runs(b)) { b.started = true; Call(b, "Start", null, true); }
			// Coroutines resume before Update here, while Unity resumes those that yielded null
			// after Update.
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && Ready(c)) Advance(c);
			coroutines.RemoveAll(c => c.done);
			foreach (Pending p in invokes.ToArray())
				if (p.time <= Time.time && invokes.Remove(p) && !p.owner.destroyed) Call(p.owner, p.method, null, false);
			Each("Update");
			// Triggers are checked once per step, between Update and LateUpdate, whereas Unity
			// runs them in the physics step before Update.
			Triggers();
			Each("LateUpdate");
			GUILayout.Frame(() => Each("OnGUI"));
			AsyncOperation.StepAll();
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (d.Value <= Time.time && destroyQueue.Remove(d)) DestroyNow(d.Key);
			if (pendingLevel >= 0) { int l = pendingLevel; pendingLevel = -1; LoadScene(l); }
		}

		/// <summary>Steps frames for the given game time.</summary>
		public static void Run(float seconds)
		{
			for (int i = Mathf.CeilToInt(seconds / FrameTime); i > 0 && !QuitRequested; i--) Step();
		}

		/// <summary>The app leaves (true) or reopens (false): OnApplicationPause reaches every active behaviour.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.awoken && Runs(b)) Call(b, "OnApplicationPause", paused, false);
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.go.activeInHierarchy; }
		static void Each(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && Runs(b)) Call(b, message, null, false);
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static MethodInfo Find(Type type, string name, bool withArg)
		{
			var key = (type, name, withArg);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo other = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.GetParameters().Length > 1) continue;
					if ((m.GetParameters().Length == 1) == withArg) { found = m; break; }
					other = m;
				}
				if (found == null) found = other;
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a method by name, private ones included; false when there is none.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value, bool coroutine)
		{
			MethodInfo m = Find(b.GetType(), name, value != null);
			if (m == null) return false;
			object r = Call(b, m, value);
			if (coroutine && r is IEnumerator) StartCoroutine(b, (IEnumerator)r);
			return true;
		}
		internal static object Invoke(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Find(b.GetType(), name, value != null);
			return m == null ? null : Call(b, m, value);
		}
		static object Call(MonoBehaviour b, MethodInfo m, object value)
		{
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new object[] { value == null && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : value };
				return m.Invoke(b, args);
			}
			catch (Exception e) { Report(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); return null; }
		}
		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- lifecycle ----
		internal static void Added(Component c)
		{
			if (batch != null) { batch.Add(c); return; }
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.destroyed || b.go.asset) return;
			if (!behaviours.Contains(b)) behaviours.Add(b);
			if (!b.awoken && b.go.activeInHierarchy)
			{
				b.awoken = true;
				Call(b, "Awake", null, false);
				if (b.enabled && !b.destroyed) Call(b, "OnEnable", null, false);
			}
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (!go.self) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				if (nowActive)
				{
					if (!b.awoken) { Added(b); continue; }
					if (b.enabled) Call(b, "OnEnable", null, false);
				}
				else
				{
					if (b.awoken && b.enabled) Call(b, "OnDisable", null, false);
					coroutines.RemoveAll(r => r.owner == b);
				}
			}
			foreach (Transform t in go.transform.children.ToArray()) ActivationChanged(t.gameObject, nowActive);
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.destroyed = true;
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			MonoBehaviour b = obj as MonoBehaviour;
			if (b != null && b.awoken)
			{
				if (b.enabled && b.go.activeInHierarchy) Call(b, "OnDisable", null, false);
				Call(b, "OnDestroy", null, false);
			}
			obj.destroyed = true;
			if (b != null) { behaviours.Remove(b); coroutines.RemoveAll(r => r.owner == b); invokes.RemoveAll(p => p.owner == b); }
			if (comp != null && !(comp is Transform)) comp.go.components.Remove(comp);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			Advance(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}
		static bool Ready(Coroutine c)
		{
			if (c.owner.destroyed) { c.done = true; return false; }
			object w = c.wait;
			if (w is WaitForSeconds) return Time.time >= c.until;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			// Any other yielded value, null or WaitForEndOfFrame included, resumes on the next
			// step; Unity resumes WaitForEndOfFrame at the end of the same frame.
			return true;
		}
		static void Advance(Coroutine c)
		{
			while (true)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); c.done = true; return; }
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator) { c.stack.Push((IEnumerator)cur); continue; }
				c.wait = cur;
				if (cur is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)cur).seconds;
				if (cur is Coroutine && ((Coroutine)cur).done) continue;
				return;
			}
		}

		// ---- triggers ----
		static void Triggers()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Collider && ((Collider)c).enabled) all.Add((Collider)c);
			Bounds[] bounds = all.ConvertAll(c => c.bounds).ToArray();
			bool[] listens = all.ConvertAll(c => Listens(c.go)).ToArray();
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					// Any overlap of the two bounds boxes counts, with isTrigger and rigidbodies
					// not checked, and only OnTriggerEnter is sent; Unity needs a trigger collider
					// and a Rigidbody in the pair and also sends OnTriggerStay and OnTriggerExit.
					if (!(listens[i] || listens[j]) || all[i].go == all[j].go || !bounds[i].Intersects(bounds[j])) continue;
					long key = Pair(all[i], all[j]);
					now.Add(key);
					if (touching.Contains(key)) continue;
					Enter(all[i], all[j]);
					Enter(all[j], all[i]);
				}
			touching.Clear();
			touching.UnionWith(now);
		}
		static long Pair(Collider a, Collider b) { return ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID(); }
		static bool Listens(GameObject go)
		{
			foreach (Component c in go.components) if (c is MonoBehaviour && Find(c.GetType(), "OnTriggerEnter", true) != null) return true;
			return false;
		}
		static void Enter(Collider self, Collider other)
		{
			if (self.destroyed || other.destroyed || !self.go.activeInHierarchy) return;
			foreach (Component c in self.go.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && !c.destroyed) Call((MonoBehaviour)c, "OnTriggerEnter", other, false);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			Component comp = original as Component;
			GameObject source = original as GameObject ?? (comp != null ? comp.go : null);
			if (original is Material) return new Material((Material)original) { name = original.name + "(Clone)" };
			if (source == null)
			{
				Object copy = (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = null;
			Build(() =>
			{
				clone = CopyTree(source, null, map);
				clone.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> p in map)
					if (p.Key is Component) CopyFields((Component)p.Key, (Component)p.Value, map);
				clone.transform.localPosition = position ?? source.transform.position;
				clone.transform.localRotation = rotation ?? source.transform.rotation;
			});
			return comp != null ? map[comp] : clone;
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name);
			dst.self = src.self; dst.tag = src.tag;
			map[src] = dst;
			foreach (Component c in src.components)
			{
				Component copy = c is Transform ? dst.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				if (!(c is Transform)) { dst.Attach(copy); Added(copy); }
				map[c] = copy;
			}
			if (parent != null) { dst.transform.parentT = parent; parent.children.Add(dst.transform); }
			foreach (Transform t in src.transform.children) CopyTree(t.gameObject, dst.transform, map);
			return dst;
		}
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields are copied too, unless marked NonSerialized; Unity's
					// Instantiate copies only public or SerializeField fields and leaves the
					// others at their initial values.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.Name == "parentT" || f.IsInitOnly && !f.FieldType.IsValueType) continue;
					object v = f.GetValue(src);
					if (Copies(f.FieldType, v)) f.SetValue(dst, Remap(v, map));
				}
			}
		}
		static bool Copies(Type type, object v)
		{
			// A field holding any other reference type, such as a Dictionary or a plain class, is
			// not copied and keeps the clone's own initial value; Unity copies Serializable
			// classes by value.
			if (v == null || type.IsValueType || v is string || v is Object || v is Array) return true;
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) is Object) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return v;
		}
	}
}
