// Stand-in for the game engine's scripting API (UnityEngine, UnityEngine.UI): only what the scripts
// call, with no rendering. EngineHost does the host's part: it runs frames of simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using N = System.Numerics;

public static class EngineHost {
	static List<(UnityEngine.MonoBehaviour owner, IEnumerator routine)> coroutines = new();

	// Runs frames of one fixed step each until the given simulated time has passed.
	public static void Run (float seconds) {
		for (int frames = Math.Max(1, (int)Math.Round(seconds / UnityEngine.Time.deltaTime)); frames > 0; frames--) Step();
	}

	static void Step () {
		UnityEngine.Time.frames++;
		foreach (var message in new[] { "FixedUpdate", "Update" }) {
			foreach (var b in UnityEngine.GameObject.all.ToArray().SelectMany(g => g.components.OfType<UnityEngine.MonoBehaviour>()).ToArray()) {
				if (!b || !b.gameObject.activeSelf) continue;
				if (!b.started) { b.started = true; b.Call("Start"); }
				b.Call(message);
			}
		}
		foreach (var c in coroutines.ToArray()) {
			if (!c.owner || !c.owner.gameObject.activeSelf) coroutines.Remove(c);
			else if (Due(c.routine.Current)) { coroutines.Remove(c); StartCoroutine(c.owner, c.routine); }
		}
		UnityEngine.Input.was = new(UnityEngine.Input.held);
	}

	// A download holds the frame until it is done: simulated time does not pass while the network answers.
	static bool Due (object wait) => wait switch {
		UnityEngine.WaitForSeconds w => UnityEngine.Time.time >= w.until - 0.001f,
		UnityEngine.WWW w => Task.WhenAny(w.task).Wait(10000),
		_ => true,
	};

	internal static void StartCoroutine (UnityEngine.MonoBehaviour owner, IEnumerator routine) {
		if (routine.MoveNext()) coroutines.Add((owner, routine));
	}

	// Clears objects, coroutines, prefs, input, devices, loads and time.
	public static void Reset () {
		UnityEngine.GameObject.all.Clear();
		coroutines.Clear();
		UnityEngine.PlayerPrefs.prefs.Clear();
		UnityEngine.Input.held.Clear();
		UnityEngine.Input.was.Clear();
		UnityEngine.Time.frames = 0;
		UnityEngine.Application.loadedLevel = -1;
		UnityEngine.Application.loadedLevelName = "";
		UnityEngine.Application.platform = UnityEngine.RuntimePlatform.LinuxPlayer;
		OVRGamepadController.pressed.Clear();
		OVRGamepadController.axes.Clear();
		OVRPluginEvent.last = null;
		Cardboard.SDK = new Cardboard();
		InControl.InputManager.ActiveDevice = new InControl.InputDevice();
	}
}

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		internal virtual bool alive => !destroyed;
		public static implicit operator bool (Object o) => o is not null && o.alive;
		/// <summary>
		/// Destroy takes effect at once in this stub. Unity delays destruction until after the
		/// current Update loop.
		/// </summary>
		public static void Destroy (Object o) {
			o.destroyed = true;
			GameObject.all.Remove(o as GameObject);
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new();
		internal List<Component> components = new();
		public Transform transform;
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Animation animation => GetComponent<Animation>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}
		public static GameObject Find (string name) => all.FirstOrDefault(g => g.activeSelf && g.name == name);
		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// When a component is added to an active object, this stub sends only OnEnable. Unity also
		/// sends Awake, which this stub never sends at all.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			if (activeSelf) (c as MonoBehaviour)?.Call("OnEnable");
			return c;
		}
		/// <summary>
		/// Deactivating sends nothing here. Unity sends OnDisable to the object's scripts.
		/// </summary>
		public void SetActive (bool value) {
			bool enabling = value && !activeSelf;
			activeSelf = value;
			if (enabling) foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Call("OnEnable");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal override bool alive => !destroyed && gameObject.alive;
		public Transform transform => gameObject.transform;
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool started;
		// Engine messages are found by name, private or public.
		internal void Call (string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		public void StartCoroutine (IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
	}

	public class WaitForSeconds {
		internal float until;
		public WaitForSeconds (float seconds) { until = Time.time + seconds; }
	}

	// An HTTP GET in the background; it follows the http_proxy setting.
	public class WWW {
		internal Task<string> task;
		public WWW (string url) { task = Get(url); }
		static async Task<string> Get (string url) {
			using var client = new HttpClient();
			using var response = await client.GetAsync(url);
			response.EnsureSuccessStatusCode();
			return await response.Content.ReadAsStringAsync();
		}
		public bool isDone => task.IsCompleted;
		public string text => task.IsCompletedSuccessfully ? task.Result : "";
		public string error => task.IsFaulted ? task.Exception.InnerException.Message : null;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3 (N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 n => new N.Vector3(x, y, z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.n + b.n);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.n - b.n);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3(a.n * f);
	}

	// Y is up and Z forward.
	public struct Quaternion {
		internal N.Quaternion q;
		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };
		public static Quaternion LookRotation (Vector3 forward) {
			var z = N.Vector3.Normalize(forward.n);
			var x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z));
			var y = N.Vector3.Cross(z, x);
			return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)) };
		}
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, t) };
		public static Vector3 operator * (Quaternion r, Vector3 v) => new Vector3(N.Vector3.Transform(v.n, r.q));
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public void LookAt (Vector3 point) { rotation = Quaternion.LookRotation(point - position); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new();
		public void SetColor (string property, Color color) { colors[property] = color; }
		public Color GetColor (string property) => colors.GetValueOrDefault(property);
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class AnimationClip : Object {
		public float length;
	}

	// A clip plays for its length in simulated seconds.
	public class Animation : Component {
		public AnimationClip clip;
		float end;
		public bool isPlaying => Time.time < end;
		public void Play () { end = Time.time + clip.length; }
	}

	public class BoxCollider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct RaycastHit {
		public Vector3 point;
		public Transform transform;
	}

	public static class Physics {
		// The nearest axis-aligned box around its transform's position on a layer in the mask.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = default;
			float nearest = float.MaxValue;
			var o = origin.n;
			var d = N.Vector3.Normalize(direction.n);
			foreach (var box in GameObject.all.Where(g => g.activeSelf && (layerMask & 1 << g.layer) != 0).Select(g => g.GetComponent<BoxCollider>()).Where(b => b)) {
				var low = box.transform.position.n - box.size.n / 2;
				var high = low + box.size.n;
				// near starts at 0, so a box that contains the ray's origin is hit at distance 0.
				// Unity's Raycast does not detect colliders that the ray starts inside.
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3; i++) {
					if (d[i] == 0) {
						if (o[i] < low[i] || o[i] > high[i]) far = -1;
						continue;
					}
					float t1 = (low[i] - o[i]) / d[i], t2 = (high[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < nearest) {
					nearest = near;
					hit = new RaycastHit { point = new Vector3(o + d * near), transform = box.transform };
				}
			}
			return hit.transform != null;
		}
	}

	public static class Time {
		internal static int frames;
		/// <summary>
		/// The frame step is fixed here, so Time.time is frames times 0.02. Unity measures
		/// deltaTime for each frame.
		/// </summary>
		public static readonly float deltaTime = 0.02f;
		public static float time => frames * deltaTime;
	}

	public static class Random {
		static System.Random random = new();
		public static int Range (int min, int max) => random.Next(min, max);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine(message);
	}

	public enum KeyCode { Escape, Space }

	// The host holds and releases keys (KeyCode), buttons (string) and mouse buttons (int).
	public static class Input {
		internal static HashSet<object> held = new(), was = new();
		public static void Hold (object control, bool down) { if (down) held.Add(control); else held.Remove(control); }
		public static bool GetKey (KeyCode key) => held.Contains(key);
		public static bool GetKeyUp (KeyCode key) => Up(key);
		public static bool GetButton (string button) => held.Contains(button);
		public static bool GetButtonUp (string button) => Up(button);
		public static bool GetMouseButton (int button) => held.Contains(button);
		public static bool GetMouseButtonDown (int button) => held.Contains(button) && !was.Contains(button);
		static bool Up (object control) => was.Contains(control) && !held.Contains(control);
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, object> prefs = new();
		public static int GetInt (string key) => prefs.GetValueOrDefault(key) as int? ?? 0;
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static string GetString (string key) => prefs.GetValueOrDefault(key) as string ?? "";
		public static void SetString (string key, string value) { prefs[key] = value; }
		public static bool HasKey (string key) => prefs.ContainsKey(key);
	}

	public enum RuntimePlatform { OSXEditor, LinuxPlayer, Android }

	// No scenes are built here: a load request is printed and kept.
	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";
		public static void LoadLevel (int index) => Load(index);
		public static void LoadLevelAsync (int index) => Load(index);
		static void Load (int index) {
			Console.WriteLine("Loading level " + index);
			loadedLevel = index;
		}
		public static void LoadLevelAdditiveAsync (string scene) {
			Console.WriteLine("Adding scene " + scene);
			loadedLevelName = scene;
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		UnityAction calls;
		public void AddListener (UnityAction call) { calls += call; }
		public void Invoke () { calls?.Invoke(); }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public float fillAmount;
	}

	public class Button : Component {
		public Events.UnityEvent onClick = new();
	}
}
