// Stand-in for the Unity engine (UnityEngine.dll). Unity is the host program; this machine lacks it
// and no registry serves it. Only the members that the game's scripts call, behaving as Unity
// documents them where the game relies on it. This file: objects, components, transforms, the
// scene and its frame loop (Awake, Start, Update, coroutines, OnGUI, LoadLevel at the frame's end).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// a destroyed object equals null, as in Unity
		static bool alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return alive(o); }
		public static bool operator ==(Object a, Object b) { return alive(a) || alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here; Unity also accepts a component, copying its
			// whole object and returning the copied component, while this cast throws.
			GameObject copy = Engine.clone((GameObject)original);
			Engine.wake(copy);
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.clone((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.wake(copy);
			return copy;
		}

		/// <summary>
		/// Unlike Unity, which waits until after the current Update loop, destruction takes effect
		/// at once, and a destroyed component leaves its object's list straight away.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (alive(obj)) Engine.destroy(obj);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		bool active = true;
		internal bool inScene;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.enter(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			// Only Awake is sent on activation; OnEnable and OnDisable, which Unity calls when an
			// object turns on or off, are never sent.
			if (value) Engine.wake(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) {
				if (!c.destroyed && c is T found) return found;
			}
			return null;
		}

		// self and active children, depth first
		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> list = new List<T>();
			collect(list);
			return list.ToArray();
		}

		void collect<T>(List<T> list) where T : class
		{
			if (!activeInHierarchy) return;
			list.AddRange(components.Where(c => !c.destroyed).OfType<T>());
			foreach (Transform child in transform.children) child.gameObject.collect(list);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.added(c);
			return c;
		}

		// to every script on the object, private methods too
		public void SendMessage(string methodName, object value)
		{
			// Every component with a method of that name is called, the first one found taking at
			// most one parameter; with no receiver nothing is logged, where Unity's default
			// options log an error.
			foreach (Component c in components.ToArray()) Engine.invoke(c, methodName, value);
		}

		// active objects only; "A/B/C" matches a path of names
		public static GameObject Find(string name) { return Engine.find(name, false); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		// Unity keeps enabled on Behaviour, Collider and Renderer; one flag here serves them all
		public bool enabled = true;
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		// by method name, private methods too
		public void StartCoroutine(string methodName) { Engine.startCoroutine(this, methodName, null); }
		/// <summary>
		/// Both overloads return nothing, where Unity returns a Coroutine, so a caller cannot yield
		/// on the routine or keep a handle to it.
		/// </summary>
		public void StartCoroutine(string methodName, object value) { Engine.startCoroutine(this, methodName, new[] { value }); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// children follow their parent; a new parent keeps the world position and rotation
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(rotation) * (point - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		// a relative path of names; inactive children too
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }
	}

	// The scene and its frame loop.
	static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static int frameCount;
		internal static double time;
		internal static string pendingLevel;
		internal static int assets;	// > 0 while a prefab is built: its objects stay out of the scene
		static int hold;		// > 0 while a scene or a clone is built: Awake waits for the whole of it
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void enter(GameObject g)
		{
			if (assets > 0) return;
			g.inScene = true;
			objects.Add(g);
		}

		internal static void added(Component c)
		{
			if (c.gameObject.inScene && hold == 0 && c.gameObject.activeInHierarchy) awake(c);
		}

		// Awake when an object enters the scene active, or first becomes active
		internal static void wake(GameObject g)
		{
			if (!g.inScene || hold > 0 || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) {
				if (!c.awoken) awake(c);
			}
			foreach (Transform child in g.transform.children.ToArray()) wake(child.gameObject);
		}

		static void awake(Component c)
		{
			c.awoken = true;
			invoke(c, "Awake");
		}

		internal static void destroy(Object o)
		{
			if (o is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject g = (GameObject)o;
			foreach (Transform child in g.transform.children.ToArray()) destroy(child.gameObject);
			foreach (Component comp in g.components) comp.destroyed = true;
			g.destroyed = true;
			objects.Remove(g);
			if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
		}

		internal static GameObject find(string path, bool inactiveToo)
		{
			string[] parts = path.Split('/');
			foreach (GameObject g in objects) {
				if (g.name != parts[0]) continue;
				Transform t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null && (inactiveToo || t.gameObject.activeInHierarchy)) return t.gameObject;
			}
			return null;
		}

		// a copy of the object, its children and its components' field values; references
		// inside the copied tree point at the copies
		internal static GameObject clone(GameObject original)
		{
			hold++;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = copyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>()) {
				foreach (FieldInfo f in fields(c.GetType())) {
					if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped)) f.SetValue(c, mapped);
				}
			}
			hold--;
			return copy;
		}

		static GameObject copyTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(g.name);
			copy.tag = g.tag;
			copy.layer = g.layer;
			copy.SetActive(g.activeSelf);
			Transform t = copy.transform;
			t.parentTransform = parent;
			if (parent != null) parent.children.Add(t);
			t.localPosition = g.transform.localPosition;
			t.localRotation = g.transform.localRotation;
			t.localScale = g.transform.localScale;
			map[g] = copy;
			map[g.transform] = t;
			foreach (Component c in g.components) {
				if (c is Transform) continue;
				Component n = copy.AddComponent(c.GetType());
				foreach (FieldInfo f in fields(c.GetType())) f.SetValue(n, f.GetValue(c));
				n.enabled = c.enabled;
				map[c] = n;
			}
			foreach (Transform child in g.transform.children) copyTree(child.gameObject, t, map);
			return copy;
		}

		static IEnumerable<FieldInfo> fields(Type type)
		{
			for (; type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
			}
		}

		// destroys the scene and builds the named one; its objects wake once all are built
		internal static void load(string level)
		{
			if (!scenes.ContainsKey(level)) {
				Debug.Log("Level '" + level + "' couldn't be loaded");
				return;
			}
			foreach (GameObject g in objects.ToArray()) {
				if (!g.destroyed && g.transform.parent == null) destroy(g);
			}
			routines.Clear();
			hold++;
			scenes[level]();
			hold--;
			foreach (GameObject g in objects.ToArray()) wake(g);
		}

		static bool ready(Component c)
		{
			return !c.destroyed && c.enabled && c.awoken && c.gameObject.activeInHierarchy;
		}

		// ui: what the event system does this frame, after Start and before the scripts' Update
		internal static void frame(Action ui = null)
		{
			// Start before the first Update, objects made during Start included
			for (int i = 0; i < objects.Count; i++) {
				foreach (Component c in objects[i].components.ToArray()) {
					if (!c.started && ready(c)) {
						c.started = true;
						invoke(c, "Start");
					}
				}
			}
			ui?.Invoke();
			// No FixedUpdate or LateUpdate is ever sent; Unity would call them around Update each
			// frame.
			each("Update");
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (frameCount > r.frame && time >= r.wakeAt - 1e-6) r.step();
			}
			each("OnGUI");
			Input.endFrame();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				load(level);
			}
			frameCount++;
			time = frameCount * (double)Time.deltaTime;
		}

		static void each(string method)
		{
			foreach (GameObject g in objects.ToArray()) {
				foreach (Component c in g.components.ToArray()) {
					if (c.started && ready(c)) invoke(c, method);
				}
			}
		}

		static MethodInfo lookup(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			MethodInfo m = null;
			for (Type t = type; m == null && t != null; t = t.BaseType) {
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			}
			return methods[(type, name)] = m;
		}

		// calls a script's method, with the value where it takes one; an exception is logged and
		// the frame goes on, as in Unity
		internal static void invoke(Component c, string name, object value = null)
		{
			MethodInfo m = lookup(c.GetType(), name);
			if (m == null) return;
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		internal static void startCoroutine(MonoBehaviour owner, string name, object[] args)
		{
			MethodInfo m = lookup(owner.GetType(), name);
			Routine r = new Routine { owner = owner, body = (IEnumerator)m.Invoke(owner, m.GetParameters().Length == 0 ? null : args) };
			routines.Add(r);
			r.step();
		}

		class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal double wakeAt;
			internal int frame;

			internal void step()
			{
				try {
					if (!body.MoveNext()) {
						routines.Remove(this);
						return;
					}
				} catch (Exception e) {
					Debug.LogException(e);
					routines.Remove(this);
					return;
				}
				// Any yielded value other than WaitForSeconds just resumes the routine on a later
				// frame; Unity would instead wait on yield instructions such as a nested routine
				// or WaitForEndOfFrame.
				WaitForSeconds wait = body.Current as WaitForSeconds;
				wakeAt = time + (wait == null ? 0 : wait.seconds);
				frame = frameCount;
			}
		}
	}
}
