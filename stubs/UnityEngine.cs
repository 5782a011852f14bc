// Stand-in for the Unity engine, which cannot be had here: only the members that the game's
// scripts, the host and the tests call. It keeps objects and components, runs Awake, Start,
// Update and coroutines frame by frame and OnDestroy at unload, delivers messages, tests spheres
// for rays and triggers and moves nav agents in straight lines. It draws nothing and plays no
// sound.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's and the tests' entry, outside Unity's names: scene builders, frames, input and a
	/// fresh start.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quitRequested;
		internal static List<Routine> routines = new List<Routine>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static double time;
		internal static int frame, pendingLevel = -1;
		internal static bool building;
		static Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action>();
		static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		public static void Register (int level, System.Action builder) {
			scenes[level] = builder;
		}

		public static void PressKey (KeyCode key) {
			keysNext.Add(key);
		}

		public static void SetAxis (string name, float value) {
			axes[name] = value;
		}

		/// <summary>No objects, time 0, timeScale 1, no input.</summary>
		public static void Reset () {
			objects.Clear();
			routines.Clear();
			keysDown.Clear();
			keysNext.Clear();
			axes.Clear();
			Physics.touching.Clear();
			time = 0;
			frame = 0;
			pendingLevel = -1;
			quitRequested = false;
			Time.timeScale = 1;
		}

		/// <summary>
		/// Unloads every object not kept by DontDestroyOnLoad, calling OnDestroy on each woken
		/// behaviour, and builds the scene.
		/// </summary>
		public static void Load (int level) {
			foreach (Behaviour b in objects.Where(o => !o.Root().kept).SelectMany(o => o.components.OfType<Behaviour>()).Where(b => b.awoken).ToList()) {
				Call(b, "OnDestroy", null, out _);
			}
			objects.RemoveAll(o => !o.Root().kept);
			routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
			Application.loadedLevel = level;
			int first = objects.Count;
			building = true;
			scenes[level]();
			building = false;
			foreach (GameObject o in objects.Skip(first).ToList()) {
				if (o.activeInHierarchy) {
					o.Wake();
				}
			}
		}

		public static void Frame (float seconds) {
			frame++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			keysDown = keysNext;
			keysNext = new HashSet<KeyCode>();
			Physics.Triggers();
			List<Behaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).Where(b => b.enabled).ToList();
			foreach (Behaviour b in live.Where(b => !b.started)) {
				b.started = true;
				if (Call(b, "Start", null, out object result) && result is IEnumerator e) {
					((MonoBehaviour)b).StartCoroutine(e);
				}
			}
			foreach (Behaviour b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy)) {
				Call(b, "Update", null, out _);
			}
			Resume(false);
			Resume(true);
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				Load(level);
			}
		}

		static void Resume (bool endOfFrame) {
			foreach (Routine r in routines.ToList()) {
				if (!r.owner.gameObject.activeInHierarchy) {
					r.done = true;
				} else if (!r.done && r.Ready(endOfFrame)) {
					r.Step();
				}
			}
			routines.RemoveAll(r => r.done);
		}

		/// <summary>Calls the method of that name, public or not, with the value if it takes one.</summary>
		internal static bool Call (Component c, string name, object value, out object result) {
			System.Type type = c.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m)) {
				for (System.Type t = type; t != null && m == null; t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				}
				methods[(type, name)] = m;
			}
			result = null;
			if (m == null) {
				return false;
			}
			try {
				result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}

	internal class Routine {
		internal MonoBehaviour owner;
		internal IEnumerator enumerator;
		internal bool done;
		object wait;
		double until;
		int frame;

		internal bool Ready (bool endOfFrame) {
			if (wait is WaitForEndOfFrame) {
				return endOfFrame;
			}
			if (wait is WaitForSeconds) {
				return !endOfFrame && Engine.time >= until;
			}
			return !endOfFrame && frame < Engine.frame;
		}

		internal void Step () {
			if (!enumerator.MoveNext()) {
				done = true;
				return;
			}
			wait = enumerator.Current;
			frame = Engine.frame;
			if (wait is WaitForSeconds w) {
				until = Engine.time + w.seconds;
			}
		}
	}

	public class Object {
		/// <summary>
		/// Each Object keeps its own name here, so a component's name is null unless set, whereas
		/// Unity gives a component the name of its GameObject.
		/// </summary>
		public string name { get; set; }

		public static void DontDestroyOnLoad (Object target) {
			((target as GameObject) ?? ((Component)target).gameObject).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject (string name) {
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal GameObject Root () {
			return transform.parent == null ? this : transform.parent.gameObject.Root();
		}

		public bool CompareTag (string tag) {
			return this.tag == tag;
		}

		/// <summary>
		/// Activation here calls only Awake, once. Unity also calls OnEnable on each enabled
		/// behaviour every time the object becomes active, and OnDisable when it goes off, which
		/// this stub never does.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
			if (value && !Engine.building) {
				WakeTree();
			}
		}

		void WakeTree () {
			if (activeInHierarchy) {
				Wake();
				foreach (Transform child in transform) {
					child.gameObject.WakeTree();
				}
			}
		}

		/// <summary>Awake, once, for each behaviour that has not had it.</summary>
		internal void Wake () {
			foreach (Behaviour b in components.OfType<Behaviour>().Where(b => !b.awoken).ToList()) {
				b.awoken = true;
				Engine.Call(b, "Awake", null, out _);
			}
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (!Engine.building && activeInHierarchy) {
				Wake();
			}
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T>().ToArray();
		}

		public void SendMessage (string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			bool found = false;
			if (activeInHierarchy) {
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
					found |= Engine.Call(b, methodName, value, out _);
				}
			}
			if (!found && options == SendMessageOptions.RequireReceiver) {
				System.Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name + "!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag (string tag) {
			return gameObject.CompareTag(tag);
		}

		public void SendMessage (string methodName, SendMessageOptions options) {
			gameObject.SendMessage(methodName, null, options);
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field: switching it raises no OnEnable or OnDisable, as Unity's enabled property
		/// does.
		/// </summary>
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Unlike Unity's, it returns no Coroutine; like Unity's, it runs the routine up to its
		/// first yield at once.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			Routine r = new Routine { owner = this, enumerator = routine };
			Engine.routines.Add(r);
			r.Step();
		}

		/// <summary>Stops only the coroutine that runs this very enumerator.</summary>
		public void StopCoroutine (IEnumerator routine) {
			foreach (Routine r in Engine.routines.Where(r => r.enumerator == routine)) {
				r.done = true;
			}
		}

		public static void print (object message) {
			System.Console.WriteLine(message);
		}
	}

	/// <summary>Positions and rotations are kept in world space; a parent only groups.</summary>
	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		/// <summary>The angle is in radians, as Unity's old call takes it.</summary>
		public void RotateAroundLocal (Vector3 axis, float angle) {
			rotation = rotation * Quaternion.Around(axis, angle);
		}

		public IEnumerator GetEnumerator () {
			return children.ToList().GetEnumerator();
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return System.MathF.Sqrt(Dot(this, this)); } }
		/// <summary>
		/// A zero vector gives NaN components here, whereas Unity's normalized returns the zero
		/// vector.
		/// </summary>
		public Vector3 normalized { get { return this * (1f / magnitude); } }

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString () {
			return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")";
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		internal static Quaternion Around (Vector3 axis, float radians) {
			Vector3 a = axis.normalized * System.MathF.Sin(radians / 2);
			return new Quaternion(a.x, a.y, a.z, System.MathF.Cos(radians / 2));
		}

		/// <summary>Degrees, applied about z, then x, then y, as Unity does.</summary>
		public static Quaternion Euler (float x, float y, float z) {
			const float rad = System.MathF.PI / 180f;
			return Around(Vector3.up, y * rad) * Around(Vector3.right, x * rad) * Around(Vector3.forward, z * rad);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public static class Mathf {
		public static int Clamp (int value, int min, int max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp (float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static int FloorToInt (float f) {
			return (int)System.MathF.Floor(f);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return Engine.keysDown.Contains(key);
		}

		public static bool GetKeyDown (string name) {
			return System.Enum.TryParse(name, true, out KeyCode key) && GetKeyDown(key);
		}

		public static float GetAxis (string axisName) {
			return Engine.axes.TryGetValue(axisName, out float value) ? value : 0;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}

	public enum ScreenOrientation { AutoRotation }

	public static class Screen {
		/// <summary>
		/// Fixed values; Unity reports the real screen size.
		/// </summary>
		public static int width = 800, height = 480;
		public static ScreenOrientation orientation { get; set; }
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) {
			System.Console.WriteLine("(sound " + clip.name + ")");
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class RenderSettings {
		public static float fogDensity;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}

	public class Animator : Behaviour {
		Dictionary<string, object> values = new Dictionary<string, object>();

		/// <summary>
		/// Any name is accepted and remembered, and an unknown one reads as false or 0. Unity's
		/// Animator knows only the parameters of its controller and warns on others.
		/// </summary>
		public void SetBool (string name, bool value) { values[name] = value; }
		public void SetFloat (string name, float value) { values[name] = value; }
		public bool GetBool (string name) { return values.TryGetValue(name, out object v) && (bool)v; }
		public float GetFloat (string name) { return values.TryGetValue(name, out object v) ? (float)v : 0; }
	}

	/// <summary>Kept as key=value lines in a file in the working folder, so they last between runs.</summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read () {
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt (string key) {
			return Read().TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll () {
			File.Delete(file);
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel (int index) {
			Engine.pendingLevel = index;
		}

		/// <summary>
		/// Prints the address instead of opening it.
		/// </summary>
		public static void OpenURL (string url) {
			System.Console.WriteLine("Application.OpenURL: " + url);
		}

		/// <summary>
		/// Sets quitRequested, which ends Program's input loop and Wait, instead of closing the
		/// player as Unity does.
		/// </summary>
		public static void Quit () {
			System.Console.WriteLine("Application.Quit");
			Engine.quitRequested = true;
		}
	}

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	/// <summary>Centred on its transform.</summary>
	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
	}

	public static class Physics {
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<SphereCollider> Spheres () {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<SphereCollider>()).Where(c => c.enabled).ToList();
		}

		/// <summary>The nearest enabled, non-trigger sphere that the ray enters.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			Vector3 d = direction.normalized;
			foreach (SphereCollider s in Spheres().Where(s => !s.isTrigger)) {
				Vector3 toCentre = s.transform.position - origin;
				float along = Vector3.Dot(toCentre, d);
				float miss = (toCentre - d * along).magnitude;
				float entry = along - System.MathF.Sqrt(System.MathF.Max(0, s.radius * s.radius - miss * miss));
				if (miss <= s.radius && entry >= 0 && entry < nearest) {
					nearest = entry;
					hitInfo.collider = s;
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>OnTriggerEnter on both objects in the frame where a sphere first overlaps a trigger.</summary>
		internal static void Triggers () {
			List<SphereCollider> spheres = Spheres();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < spheres.Count; i++) {
				for (int j = i + 1; j < spheres.Count; j++) {
					SphereCollider a = spheres[i], b = spheres[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius) {
						now.Add((a, b));
					}
				}
			}
			foreach ((Collider a, Collider b) in now.Where(p => !touching.Contains(p)).ToList()) {
				a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
			}
			touching = now;
		}
	}

	/// <summary>Walks straight to its destination at speed units a second; there is no NavMesh.</summary>
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		Vector3? destination;

		/// <summary>
		/// Always accepted, with no NavMesh; Unity's agent must stand on a NavMesh for
		/// SetDestination to succeed.
		/// </summary>
		public bool SetDestination (Vector3 target) {
			destination = target;
			return true;
		}

		void Update () {
			if (destination == null) {
				return;
			}
			Vector3 way = destination.Value - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
		}
	}
}

namespace UnityEngine.UI {

	/// <summary>
	/// Has no onClick; Program.Click calls button methods by name instead.
	/// </summary>
	public class Button : MonoBehaviour {
	}

	public class Image : MonoBehaviour {
		public Sprite sprite;
	}
}
