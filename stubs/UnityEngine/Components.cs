// Stand-in for the Unity engine (UnityEngine.dll), see Object.cs. This file: the built-in
// components, input, the camera and raycasts, assets (Resources), Application, Time, Debug, GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }
	public enum WrapMode { Default, Once, Loop }
	public enum CameraClearFlags { Skybox, SolidColor }

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class AnimationClip : Object { public float length = 1; }

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Collider : Component { }
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; }
	public class MeshCollider : Collider { }
	public class Rigidbody : Component { public float drag; public bool useGravity; }
	public class Renderer : Component { }
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; }
	public class Canvas : Component { }

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		// there is no sound device: the last one-shot is kept so that it can be shown
		public AudioClip lastOneShot { get; private set; }

		/// <summary>
		/// Unlike Unity, no sound plays and isPlaying stays true until Stop, even for a clip that
		/// does not loop or for a null clip, where Unity would report false.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public class Animation : Component
	{
		public WrapMode wrapMode;
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public string playing { get; private set; }
		double endsAt;

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public AnimationClip GetClip(string name) { return clips.TryGetValue(name, out AnimationClip clip) ? clip : null; }

		/// <summary>
		/// Playing only records the clip name and when it ends; Unity's Animation would also move
		/// the properties that the clip animates.
		/// </summary>
		public bool Play(string name)
		{
			if (GetClip(name) == null) return false;
			playing = name;
			endsAt = Engine.time + clips[name].length;
			return true;
		}

		public void CrossFade(string name) { Play(name); }
		public void Stop() { playing = null; }
		public bool isPlaying { get { return playing != null && (wrapMode == WrapMode.Loop || Engine.time < endsAt); } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Component
	{
		public CameraClearFlags clearFlags;

		// the enabled camera tagged MainCamera
		public static Camera main {
			get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		// screen x,y are world x,y; the camera looks along +z
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -100000), new Vector3(0, 0, 1)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public static class Physics
	{
		// the nearest active, enabled collider under the ray; layer 2 (Ignore Raycast) is skipped
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// Unlike Unity, the ray's direction is ignored and shapes are not traced: every
			// collider, MeshCollider too, counts as a box of its object's scale (times size for a
			// BoxCollider), widened to axis-aligned bounds around the object's position, and the
			// nearest hit is the one whose box reaches lowest in z.
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject g in Engine.objects) {
				if (!g.activeInHierarchy || g.layer == 2) continue;
				foreach (Collider c in g.components.OfType<Collider>()) {
					if (c.destroyed || !c.enabled) continue;
					Transform t = g.transform;
					Vector3 half = Vector3.Scale(t.lossyScale, c is BoxCollider box ? box.size : Vector3.one) / 2;
					Vector3 ex = t.rotation * new Vector3(half.x, 0, 0), ey = t.rotation * new Vector3(0, half.y, 0), ez = t.rotation * new Vector3(0, 0, half.z);
					Vector3 reach = new Vector3(Math.Abs(ex.x) + Math.Abs(ey.x) + Math.Abs(ez.x), Math.Abs(ex.y) + Math.Abs(ey.y) + Math.Abs(ez.y), Math.Abs(ex.z) + Math.Abs(ey.z) + Math.Abs(ez.z));
					Vector3 p = t.position;
					if (Math.Abs(ray.origin.x - p.x) > reach.x || Math.Abs(ray.origin.y - p.y) > reach.y || p.z - reach.z >= nearest) continue;
					nearest = p.z - reach.z;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool buttonDown, buttonUp;
		internal static KeyCode key;

		/// <summary>
		/// Only the left button (0) is known; for buttons 1 and 2, which Unity reports, this always
		/// gives false.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
		public static bool GetKeyDown(KeyCode code) { return code == key; }

		internal static void endFrame()
		{
			buttonDown = buttonUp = false;
			key = KeyCode.None;
			GUI.pressed = null;
		}
	}

	public static class GUI
	{
		internal static string pressed;

		public static void Label(Rect position, string text) { }

		// true once, when the player stand-in presses the button with that caption
		public static bool Button(Rect position, string text)
		{
			if (pressed == null || text.Trim() != pressed) return false;
			pressed = null;
			return true;
		}
	}

	public static class Time
	{
		// a fixed step
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return (float)Engine.time; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }

		public static void LogException(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault());
		}
	}

	public static class Application
	{
		static string dataPath;

		// a folder under the user's data folder; tests may point it elsewhere
		public static string persistentDataPath {
			get { return dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "tactics"); }
			set { dataPath = value; }
		}

		internal static bool quit;

		// at the end of the frame
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { quit = true; }
	}

	public static class Resources
	{
		// prefabs, built by the player stand-in the first time they are loaded
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

		internal static void register(string path, Func<GameObject> build)
		{
			prefabs[path] = build;
			loaded.Remove((path, typeof(GameObject)));
		}

		static string file(string path) { return Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json"); }

		public static Object Load(string path) { return Load(path, File.Exists(file(path)) ? typeof(TextAsset) : typeof(GameObject)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// TextAssets come from Resources/<path>.json; anything else that no file or prefab
		// holds is missing art: a blank placeholder named after its path
		public static Object Load(string path, Type type)
		{
			if (loaded.TryGetValue((path, type), out Object asset)) return asset;
			if (type == typeof(TextAsset)) {
				if (!File.Exists(file(path))) return null;
				asset = new TextAsset { text = File.ReadAllText(file(path)), name = path };
			} else if (type == typeof(GameObject)) {
				Engine.assets++;
				try {
					// A path with no registered prefab gives a new empty object named after the
					// path, where Unity's Resources.Load would give null.
					asset = prefabs.TryGetValue(path, out Func<GameObject> build) ? build() : new GameObject(path);
				} finally {
					Engine.assets--;
				}
			} else {
				asset = (Object)Activator.CreateInstance(type);
				asset.name = path;
			}
			return loaded[(path, type)] = asset;
		}
	}
}
