// Stand-in for the Unity engine: the members the game's scripts call, and the engine's own loop done plainly
// (Awake/OnEnable/Start/Update/FixedUpdate/OnDisable, coroutines, scene loading, box triggers). The host drives it
// with Engine.Step and registers its scene builders with SceneManager.AddScene. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Q = System.Numerics.Quaternion;

namespace UnityEngine {

	/// <summary>
	/// Destroy acts only on GameObjects and at once, marking the whole tree dead before it returns.
	/// Unity also destroys components and finishes destruction after the current frame's updates.
	/// </summary>
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Dead(Object o) { return o is null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) {
			if (obj is GameObject g && !g.destroyed) g.DestroyTree();
		}

		public static void DontDestroyOnLoad(Object obj) {
			Transform t = obj is GameObject g ? g.transform : ((Component)obj).transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.kept = true;
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			// Every object gets a RectTransform here, unlike Unity, where only UI objects have
			// one.
			transform = new RectTransform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component[] GetComponents() { return components.ToArray(); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			if (typeof(Transform).IsAssignableFrom(type)) return transform;
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.loading && activeInHierarchy) Engine.Enable(c);
			return c;
		}

		public void SetActive(bool value) {
			if (activeSelf == value) return;
			var tree = Tree().ToList();
			var was = tree.Where(g => g.activeInHierarchy).ToList();
			activeSelf = value;
			foreach (var g in tree)
				if (g.activeInHierarchy != was.Contains(g) && !Engine.loading)
					foreach (var c in g.components.ToList()) { if (g.activeInHierarchy) Engine.Enable(c); else Engine.Disable(c); }
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		internal IEnumerable<GameObject> Tree() {
			yield return this;
			foreach (var child in transform.children.ToList())
				foreach (var g in child.gameObject.Tree()) yield return g;
		}

		internal void DestroyTree() {
			var tree = Tree().ToList();
			foreach (var g in tree.Where(g => g.activeInHierarchy).ToList())
				foreach (var c in g.components.ToList()) Engine.Disable(c);
			foreach (var g in tree) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); all.Remove(g); }
			transform.parent = null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } }
		internal bool awoken, started;
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(string methodName) { StartCoroutine(methodName, null); }

		public void StartCoroutine(string methodName, object value) {
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			var routine = new Engine.Routine { owner = this, methodName = methodName, body = (IEnumerator)method.Invoke(this, value == null ? null : new[] { value }) };
			if (routine.Next()) Engine.routines.Add(routine);
		}

		public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.methodName == methodName); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The engine's loop: the host calls Step once a frame.</summary>
	public static class Engine {
		internal static bool loading;
		internal static readonly List<Routine> routines = new List<Routine>();
		/// <summary>Host: every object in the scene and kept across scenes, in the order made.</summary>
		public static IEnumerable<GameObject> Objects { get { return GameObject.all.ToList(); } }
		static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		internal class Routine {
			public MonoBehaviour owner;
			public string methodName;
			public IEnumerator body;
			float resumeAt;
			int frame;

			public bool Next() {
				if (!body.MoveNext()) return false;
				frame = Time.frameCount;
				resumeAt = Time.time + (body.Current is WaitForSeconds w ? w.seconds : 0);
				return true;
			}

			public bool Due { get { return Time.frameCount > frame && Time.time >= resumeAt; } }
		}

		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			SceneManagement.SceneManager.LoadPending();
			foreach (var c in Active()) if (!c.started) { c.started = true; Call(c, "Start"); }
			// FixedUpdate runs once per frame here, unlike Unity, which calls it on its own fixed
			// timestep independent of the frame rate.
			foreach (var c in Active()) Call(c, "FixedUpdate");
			Triggers();
			foreach (var c in Active()) Call(c, "Update");
			foreach (var r in routines.ToList())
				if (routines.Contains(r) && r.Due && !Run(r.owner, "coroutine", () => r.Next())) routines.Remove(r);
			Input.keys.Clear();
			// A scene asked for during the frame is loaded, and its first frame run, before the host gets control back.
			if (SceneManagement.SceneManager.pending != null) Step(deltaTime);
		}

		static IEnumerable<Component> Active() {
			foreach (var g in GameObject.all.ToList())
				foreach (var c in g.components.ToList())
					if (g.activeInHierarchy && c.awoken) yield return c;
		}

		internal static void Enable(Component c) {
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (c.gameObject.activeInHierarchy) Call(c, "OnEnable");
		}

		internal static void Disable(Component c) {
			routines.RemoveAll(r => r.owner == c);
			if (c.awoken) Call(c, "OnDisable");
		}

		static void Call(Component c, string method, params object[] args) {
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters().Length == args.Length) Run(c, method, () => m.Invoke(c, args));
		}

		// As in the engine, a script's exception is logged and the frame goes on.
		static bool Run(Component c, string what, Func<object> action) {
			try { return action() is bool b && b; }
			catch (Exception e) {
				var inner = e is TargetInvocationException t ? t.InnerException : e;
				Console.WriteLine("[error] " + c.GetType().Name + "." + what + ": " + inner.GetType().Name + ": " + inner.Message);
				return false;
			}
		}

		internal static void Awaken() {
			foreach (var g in GameObject.all.ToList())
				foreach (var c in g.components.ToList())
					if (g.activeInHierarchy && !c.awoken) Enable(c);
		}

		static void Triggers() {
			// Any two overlapping boxes on different objects raise OnTriggerEnter on both, with no
			// isTrigger flag or Rigidbody needed and no OnTriggerStay or OnTriggerExit. This
			// differs from Unity.
			var boxes = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).ToList();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					if (a.gameObject == b.gameObject) continue;
					if (!a.Overlaps(b)) { touching.Remove((a, b)); continue; }
					if (!touching.Add((a, b))) continue;
					foreach (var c in a.gameObject.components.ToList()) Call(c, "OnTriggerEnter", b);
					foreach (var c in b.gameObject.components.ToList()) Call(c, "OnTriggerEnter", a);
				}
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// <summary>Host: the key is down for the next frame.</summary>
		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public enum Space { World, Self }

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		/// <summary>
		/// Rotation is a System.Numerics quaternion, not Unity's Quaternion type.
		/// </summary>
		public Q rotation = Q.Identity;

		public Transform parent {
			get { return parentTransform; }
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public int childCount { get { return children.Count; } }

		public Vector3 position {
			// World position only adds the parent offsets, ignoring parent rotation and scale,
			// unlike Unity.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value + parent.position * -1; }
		}

		public Vector3 eulerAngles {
			get {
				Q q = rotation;
				double x = Math.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
				double y = Math.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				double z = Math.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3(Degrees(x), Degrees(y), Degrees(z));
			}
		}

		static float Degrees(double radians) { return (float)Math.Round((radians * 180 / Math.PI + 360) % 360, 3) % 360; }

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

		public void Rotate(Vector3 eulers, Space relativeTo) {
			const float rad = (float)(Math.PI / 180);
			Q turn = Q.CreateFromYawPitchRoll(eulers.y * rad, eulers.x * rad, eulers.z * rad);
			rotation = Q.Normalize(relativeTo == Space.Self ? rotation * turn : turn * rotation);
		}
	}

	public class RectTransform : Transform { }

	public static class Mathf {
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspectorAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditModeAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponentAttribute : Attribute { public RequireComponentAttribute(Type type) { } }

	public class Camera : Behaviour { }

	public class Canvas : Behaviour {
		public Camera worldCamera;
	}

	public class Animation : Behaviour {
		public string clip;
		public string playing;
		public bool isPlaying { get { return playing != null; } }
		public bool Play() { return Play(clip); }
		/// <summary>
		/// Any name plays and true is returned, unlike Unity, which returns false for a clip the
		/// component lacks.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		public void Stop() { playing = null; }
	}

	/// <summary>Alive while its duration has not run out since it was last enabled.</summary>
	public class ParticleSystem : Component {
		public float duration = 1f;
		float startTime;
		void OnEnable() { startTime = Time.time; }
		/// <summary>
		/// Alive is judged only by the time elapsed since enable, and withChildren is ignored,
		/// unlike Unity, which counts live particles.
		/// </summary>
		public bool IsAlive(bool withChildren) { return Time.time - startTime < duration; }
	}

	public class Rigidbody : Component {
		public Vector3 position { get { return transform.position; } }
		/// <summary>
		/// Moves at once, unlike Unity, which applies the move during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public class Collider : Component { }

	/// <summary>A box at the object's position + center, of the given size, without rotation.</summary>
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(BoxCollider other) {
			Vector3 a = transform.position + center, b = other.transform.position + other.center;
			return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
				&& Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
				&& Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
		}
	}

	public class AudioSource : Behaviour {
		public bool mute;
		public float volume = 1f;
		/// <summary>
		/// Only prints; the volume is ignored and nothing is heard.
		/// </summary>
		public void Play() { Console.WriteLine("[sound] " + (transform.parent ?? transform).name + " plays" + (mute ? " muted" : "")); }
	}

	public static class Application {
		public static string productName = "";
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
	}

	/// <summary>There is no device here: the calls are printed.</summary>
	public class AndroidJavaObject : IDisposable {
		readonly string description;
		public AndroidJavaObject(string description) { this.description = description; }

		public T GetStatic<T>(string fieldName) {
			return (T)(object)new AndroidJavaObject(description + "." + fieldName);
		}

		public T Call<T>(string methodName, params object[] args) {
			Console.WriteLine("[android] " + description + "." + methodName + "(" + string.Join(", ", args) + ")");
			return default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		/// <summary>
		/// Values live in memory and are lost when the process ends, unlike Unity, which saves them
		/// to disk.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var v) ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out var v) ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out var v) ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Toggle : Behaviour {
		public bool isOn;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static Scene active;
		internal static int? pending;

		/// <summary>Host: registers a scene builder in build order.</summary>
		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(string sceneName) { LoadScene(scenes.FindIndex(s => s.name == sceneName)); }

		// As in the engine, the scene changes at the start of the next frame.
		public static void LoadScene(int sceneBuildIndex) {
			if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count) Console.WriteLine("[error] no scene " + sceneBuildIndex + " in the build");
			else pending = sceneBuildIndex;
		}

		internal static void LoadPending() {
			if (pending == null) return;
			int index = pending.Value;
			pending = null;
			foreach (var g in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList()) Object.Destroy(g);
			Engine.loading = true;
			try { scenes[index].build(); } finally { Engine.loading = false; }
			active = new Scene { name = scenes[index].name };
			Console.WriteLine("[scene] " + active.name);
			Engine.Awaken();
		}
	}
}
