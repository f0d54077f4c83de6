// Plain stand-in for the Unity engine (not Unity's code): objects, components, transforms, the
// message loop, coroutines and invokes, written from the game's scripts and the example host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		/// <summary>A destroyed object compares equal to null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		/// <summary>
		/// Compares references only, so a destroyed object is not Equals(null) here even though ==
		/// treats it as null; Unity's Equals applies the same destroyed-means-null rule as its ==
		/// operator.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original) where T : Object
		{
			return Engine.Clone(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Engine.Clone(original, position, rotation);
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			// When the queue is emptied at the end of Engine.Frame, after the end-of-frame
			// coroutines, Remove sends neither OnDisable nor OnDestroy to the object's behaviours;
			// Unity calls both, and carries out the destruction before rendering.
			if (!IsNull(obj)) Engine.destroyQueue.Add(obj);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.Live())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is T) return (T)(object)c;
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal bool template;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!active || template || destroyed) return false;
				return transform.parent == null || transform.parent.gameObject.activeInHierarchy;
			}
		}
		internal bool IsTemplate { get { Transform t = transform; while (t != null) { if (t.gameObject.template) return true; t = t.parent; } return false; } }

		public T AddComponent<T>() where T : Component
		{
			if (typeof(T) == typeof(RectTransform)) return (T)(Component)MakeRect();
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			// While Engine.building is set, as it is while Engine.Load builds a scene, Awake and
			// OnEnable wait until the build finishes; Unity calls Awake inside AddComponent on an
			// active object.
			if (!Engine.building && activeInHierarchy) Engine.Wake(c as MonoBehaviour);
			return c;
		}

		internal RectTransform MakeRect()
		{
			RectTransform rt = transform as RectTransform;
			if (rt != null) return rt;
			rt = new RectTransform();
			rt.CopyFrom(transform);
			rt.gameObject = this;
			if (transform.parent != null) transform.parent.children[transform.parent.children.IndexOf(transform)] = rt;
			rt.parentT = transform.parentT;
			rt.children = transform.children;
			foreach (Transform ch in rt.children) ch.parentT = rt;
			components[components.IndexOf(transform)] = rt;
			transform = rt;
			return rt;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components) if (c is T) found.Add((T)(object)c);
			foreach (Transform ch in go.transform.children) Collect(ch.gameObject, found);
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (Engine.building) return;
			// Deactivation only stops the hierarchy's coroutines and sends no OnDisable, unlike
			// Unity, which calls OnDisable on each enabled behaviour that goes inactive.
			if (!was && activeInHierarchy) Engine.Activated(this);
			else if (was && !activeInHierarchy) Engine.Deactivated(this);
		}

		/// <summary>
		/// A tag that no active object carries, whether defined or not, gives null in this stub;
		/// Unity throws a UnityException for a tag that isn't defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.Live())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it sends no OnEnable or OnDisable, unlike Unity's enabled
		/// property; here it only gates Start, OnEnable and the messages sent each frame.
		/// </summary>
		public bool enabled = true;
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int resumeFrame;
		internal float resumeTime = -1;
	}

	/// <summary>Resumes after the frame is drawn, where ReadPixels may read the screen.</summary>
	public class WaitForEndOfFrame
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the named method (private ones too) to its first yield at once.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.Find(GetType(), methodName);
			if (m == null) throw new UnityException("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			Engine.Step(c);
			return c;
		}

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, rate = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void CopyFrom(Transform t) { lp = t.lp; lr = t.lr; localScale = t.localScale; }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
		}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 position
		{
			// Parent scale plays no part: with a parent at the origin scaled by 2, a child at
			// local (1,0,0) is at world (1,0,0) here but at (2,0,0) in Unity; SetParent likewise
			// keeps only world position and rotation, not scale.
			get { return parentT == null ? lp : parentT.position + parentT.rotation * lp; }
			set { lp = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Finds a child by name or by a path of names; inactive children count.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	/// <summary>
	/// Not part of the engine's API: the host's hooks into the stand-in (scenes by name, the frame
	/// loop, prefab templates, the application's pause message).
	/// </summary>
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at; public float rate; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static bool building;
		internal static int frame;
		internal static bool drawn;
		internal static string pendingLoad;
		static float fixedTime;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static string SceneName;
		public static bool Quitted;

		public static IEnumerable<GameObject> Objects { get { return Live(); } }
		internal static List<GameObject> Live() { return objects.Where(o => !o.destroyed && !o.IsTemplate).ToList(); }

		public static void Register(string sceneName, Action build) { scenes[sceneName] = build; }

		public static GameObject Prefab(GameObject template) { template.template = true; return template; }

		/// <summary>Replaces the current scene (sending it OnDestroy) with the registered one, then wakes it in creation order.</summary>
		public static void Load(string sceneName)
		{
			Send("OnDestroy");
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			pendingLoad = null;
			SceneName = sceneName;
			Console.WriteLine("Scene loaded: " + sceneName);
			building = true;
			try { scenes[sceneName](); }
			finally { building = false; }
			foreach (GameObject go in Live()) if (go.activeInHierarchy) foreach (Component c in go.components.ToList()) Wake(c as MonoBehaviour);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60);
			for (int i = 0; i < frames && !Quitted; i++) Frame();
		}

		public static void Frame()
		{
			frame++;
			float newTime = Time.time + Time.timeScale / 60f;
			RunStarts();
			while (fixedTime + 0.02f <= newTime + 1e-5f)
			{
				fixedTime += 0.02f;
				Time.time = fixedTime;
				Time.deltaTime = 0.02f;
				Send("FixedUpdate");
				Physics.Step(0.02f);
				RunStarts();
			}
			Time.time = newTime;
			Time.deltaTime = Time.timeScale / 60f;
			Send("Update");
			foreach (Invocation inv in invokes.ToList())
			{
				if (!invokes.Contains(inv) || Time.time < inv.at) continue;
				if (inv.owner == null) { invokes.Remove(inv); continue; }
				if (inv.rate < 0) invokes.Remove(inv); else inv.at = Math.Max(inv.at + inv.rate, Time.time);
				Call(inv.owner, inv.method);
			}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (!coroutines.Contains(c)) continue;
				if (!(c.routine.Current is WaitForEndOfFrame) && (c.resumeTime >= 0 ? Time.time >= c.resumeTime - 1e-5f : frame >= c.resumeFrame)) Step(c);
			}
			Send("LateUpdate");
			drawn = true;
			foreach (Coroutine c in coroutines.ToList())
				if (c.routine.Current is WaitForEndOfFrame && coroutines.Contains(c)) Step(c);
			drawn = false;
			foreach (Object o in destroyQueue.ToList()) Remove(o);
			destroyQueue.Clear();
			Input.EndFrame();
			if (pendingLoad != null) Load(pendingLoad);
		}

		public static void ApplicationPause(bool paused) { Send("OnApplicationPause", paused); }

		internal static void Step(Coroutine c)
		{
			if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); return; }
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { coroutines.Remove(c); Report(e); return; }
			if (!more) { coroutines.Remove(c); return; }
			WaitForSeconds w = c.routine.Current as WaitForSeconds;
			c.resumeTime = w != null ? Time.time + w.seconds : -1;
			c.resumeFrame = frame + 1;
		}

		static void Remove(Object o)
		{
			GameObject go = o as GameObject;
			if (go == null)
			{
				o.destroyed = true;
				Component c = o as Component;
				if (c != null) c.gameObject.components.Remove(c);
				return;
			}
			if (go.destroyed) return;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			Kill(go);
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, go));
			invokes.RemoveAll(i => ReferenceEquals(i.owner.gameObject, go));
			foreach (Transform ch in go.transform.children.ToList()) Kill(ch.gameObject);
		}

		internal static MethodInfo Find(Type t, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((t, name), out m)) return m;
			for (Type s = t; m == null && s != null && s != typeof(MonoBehaviour); s = s.BaseType)
				m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			methods[(t, name)] = m;
			return m;
		}

		internal static void Call(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = Find(b.GetType(), message);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e) { Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()); }

		static void Send(string message, params object[] args)
		{
			foreach (GameObject go in Live())
				foreach (Component c in go.components.ToList())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.started && b.enabled && !b.destroyed && go.activeInHierarchy) Call(b, message, args);
				}
		}

		internal static void SendTo(GameObject go, string message, params object[] args)
		{
			foreach (Component c in go.components.ToList())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.enabled && !b.destroyed && go.activeInHierarchy) Call(b, message, args);
			}
		}

		static void RunStarts()
		{
			foreach (GameObject go in Live())
				foreach (Component c in go.components.ToList())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.awoken && !b.started && b.enabled && go.activeInHierarchy) { b.started = true; Call(b, "Start"); }
				}
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (b == null || b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		static void Tree(GameObject go, List<GameObject> all) { all.Add(go); foreach (Transform ch in go.transform.children) Tree(ch.gameObject, all); }

		internal static void Activated(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			Tree(root, all);
			foreach (GameObject go in all)
				if (go.activeInHierarchy) foreach (Component c in go.components.ToList()) Wake(c as MonoBehaviour);
		}

		internal static void Deactivated(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			Tree(root, all);
			coroutines.RemoveAll(c => all.Contains(c.owner.gameObject));
		}

		/// <summary>
		/// Clones the whole hierarchy with every component's fields; references into the original
		/// hierarchy are pointed at the clone's objects. The clone wakes inside the call.
		/// </summary>
		internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			GameObject src = original is Component ? ((Component)(Object)original).gameObject : (GameObject)(Object)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component[]> made = new List<Component[]>();
			GameObject copy = CloneTree(src, map, made);
			copy.name = src.name + "(Clone)";
			foreach (Component[] pair in made)
			{
				Component from = pair[0], c = pair[1];
				// Every instance field is copied, private and non-serialized ones too, and a
				// reference value other than an engine object or an array of them (a List, say)
				// ends up shared by original and clone; Unity's Instantiate copies only serialized
				// fields, giving the clone its own lists and remapping the references held in
				// them.
				for (Type t = c.GetType(); t != typeof(Transform) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, Remap(f.GetValue(from), map));
			}
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
			if (!building) Activated(copy);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component[]> made)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.active = src.active;
			if (src.transform is RectTransform) ((RectTransform)go.MakeRect()).sizeDelta = ((RectTransform)src.transform).sizeDelta;
			go.transform.CopyFrom(src.transform);
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
				made.Add(new Component[] { c, n });
			}
			foreach (Transform ch in src.transform.children)
			{
				GameObject cc = CloneTree(ch.gameObject, map, made);
				cc.transform.parentT = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object m;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out m)) return m;
			Array a = value as Array;
			if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			return value;
		}
	}
}
