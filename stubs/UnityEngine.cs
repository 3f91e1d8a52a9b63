// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events), which can't be had
// here: only the members the game's scripts call, each doing plain work, and Host, the engine's part
// that the example and the tests drive: the scene, the frame loop, keys and the scene builder.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {

	public static class Host {
		public static readonly List<GameObject> scene = new List<GameObject> ();
		// Builds the named scene's objects when Application.LoadLevel asks for it.
		public static System.Action<string> build;
		static List<(MonoBehaviour owner, IEnumerator routine, int frame, float until)> routines = new ();
		static int frameCount;
		static float time;

		public static void Reset () {
			scene.Clear ();
			routines.Clear ();
			PlayerPrefs.prefs.Clear ();
			Input.held.Clear ();
			Input.down.Clear ();
			Application.levels.Clear ();
			Application.quit = false;
			Application.openedURL = null;
			Time.timeScale = 1;
			frameCount = 0;
			time = 0;
			build = null;
		}

		public static void Press (KeyCode key) {
			Input.held.Add (key);
			Input.down.Add (key);
		}

		public static void Release (KeyCode key) {
			Input.held.Remove (key);
		}

		// Runs one frame of the given length.
		public static void Frame (float seconds) {
			frameCount++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour m in Live ()) {
				if (!m.started) {
					m.started = true;
					m.Call ("Start");
				}
			}
			// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it at a fixed
			// timestep zero or more times per frame.
			foreach (MonoBehaviour m in Live ()) {
				m.Call ("FixedUpdate");
			}
			foreach (MonoBehaviour m in Live ()) {
				m.Call ("Update");
			}
			foreach (var r in routines.ToArray ()) {
				// A coroutine pauses while its owner is disabled, inactive or out of the scene.
				// Unity instead stops it when the object is deactivated or destroyed, and keeps it
				// running when only the script is disabled.
				if (Live (r.owner) && r.frame < frameCount && r.until <= time) {
					routines.Remove (r);
					Run (r.owner, r.routine);
				}
			}
			Input.down.Clear ();
		}

		internal static void Run (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) {
				routines.Add ((owner, routine, frameCount, time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
			}
		}

		static MonoBehaviour[] Live () {
			return scene.ToArray ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).Where (Live).ToArray ();
		}

		static bool Live (MonoBehaviour m) {
			return m.enabled && m.gameObject.activeInHierarchy && scene.Contains (m.gameObject);
		}
	}

	public class Object {
		public string name;

		/// <summary>
		/// Only the object itself is copied, not its children, unlike Unity, which clones the whole
		/// hierarchy.
		/// </summary>
		public static Object Instantiate (Object original) {
			GameObject _org = (GameObject)original;
			GameObject _copy = (GameObject)_org.MemberwiseClone ();
			var _map = new Dictionary<object, object> { [_org] = _copy };
			_copy.name = _org.name + "(Clone)";
			_copy.keep = false;
			_copy.components = _org.components.Select (c => {
				Component k = (Component)c.MemberwiseClone ();
				k.gameObject = _copy;
				_map [c] = k;
				return k;
			}).ToList ();
			// Fields that pointed at the original or its components point at the copy's.
			foreach (Component k in _copy.components) {
				for (System.Type t = k.GetType (); t != null; t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue (k) is object v && _map.TryGetValue (v, out object n)) {
							f.SetValue (k, n);
						}
					}
				}
			}
			_copy.transform.parent = null;
			Host.scene.Add (_copy);
			foreach (MonoBehaviour m in _copy.components.OfType<MonoBehaviour> ()) {
				m.started = false;
				_copy.Wake (m);
			}
			return _copy;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject _copy = (GameObject)Instantiate (original);
			_copy.transform.position = position;
			_copy.transform.rotation = rotation;
			return _copy;
		}

		/// <summary>
		/// Removal is immediate and children stay, unlike Unity, which destroys after the current
		/// Update loop, children included.
		/// </summary>
		public static void Destroy (Object obj) {
			Host.scene.Remove ((GameObject)obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).keep = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool active = true, keep;
		public string tag;

		public GameObject (string name) {
			this.name = name;
			components.Add (new RectTransform { gameObject = this });
			Host.scene.Add (this);
		}

		public Transform transform => (Transform)components [0];

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			bool _was = activeInHierarchy;
			active = value;
			// Only this object's own scripts get OnEnable, and none get OnDisable when it is
			// hidden. Unity also notifies children and calls OnDisable.
			if (!_was && activeInHierarchy) {
				foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ().Where (m => m.enabled).ToArray ()) {
					m.Call ("OnEnable");
				}
			}
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T _c = new T { gameObject = this };
			components.Add (_c);
			if (_c is MonoBehaviour m) {
				Wake (m);
			}
			return _c;
		}

		internal void Wake (MonoBehaviour m) {
			m.Call ("Awake");
			if (activeInHierarchy && m.enabled) {
				m.Call ("OnEnable");
			}
		}

		/// <summary>
		/// Inactive objects are found too and an unknown tag gives null, unlike Unity, which
		/// returns only active objects and throws for an undefined tag.
		/// </summary>
		public static GameObject FindWithTag (string tag) {
			return Host.scene.FirstOrDefault (g => g.tag == tag);
		}

		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ().ToArray ()) {
				m.Call (methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Host.Run (this, routine);
		}

		public void Invoke (string methodName, float time) {
			StartCoroutine (Later (methodName, time));
		}

		IEnumerator Later (string methodName, float time) {
			yield return new WaitForSeconds (time);
			Call (methodName);
		}

		// Calls a script's message, whatever its access, as a coroutine when it returns IEnumerator.
		internal void Call (string methodName, object value = null) {
			MethodInfo _m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (_m == null || !Host.scene.Contains (gameObject)) {
				return;
			}
			object _r = _m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, _m.GetParameters ().Length == 0 ? null : new [] { value }, null);
			if (_r is IEnumerator e) {
				StartCoroutine (e);
			}
		}
	}

	public class Transform : Component {
		Transform _parent;
		public Vector3 localPosition;
		public Quaternion rotation;

		Vector3 origin => _parent == null ? new Vector3 () : _parent.position;

		public Vector3 position {
			get => new Vector3 (origin.x + localPosition.x, origin.y + localPosition.y, origin.z + localPosition.z);
			set => localPosition = new Vector3 (value.x - origin.x, value.y - origin.y, value.z - origin.z);
		}

		// A new parent keeps the world position, as in the editor.
		public Transform parent {
			get => _parent;
			set {
				Vector3 _p = position;
				_parent = value;
				position = _p;
			}
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public record struct Vector2 (float x, float y) {
		public static Vector2 zero => new Vector2 ();

		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = System.Math.Clamp (t, 0, 1);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion {
	}

	public record struct Rect (float x, float y, float width, float height);

	public struct Bounds {
		public Vector3 max;
	}

	public static class Mathf {
		public static float MoveTowards (float current, float target, float maxDelta) {
			return System.Math.Abs (target - current) <= maxDelta ? target : current + System.Math.Sign (target - current) * maxDelta;
		}
	}

	public static class Random {
		public static int Range (int min, int max) => System.Random.Shared.Next (min, max);

		public static float Range (float min, float max) => min + (float)System.Random.Shared.NextDouble () * (max - min);
	}

	public static class Debug {
		public static void Log (object message) {
			System.Console.WriteLine (message);
		}
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, unscaledDeltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();

		public static bool GetKey (KeyCode key) => held.Contains (key);

		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
	}

	public static class Application {
		// What the game asked of the host, for the host and the tests to read.
		public static readonly List<string> levels = new List<string> ();
		public static bool quit;
		public static string openedURL;

		/// <summary>
		/// The old objects go and the new scene is built at once, within this call, unlike Unity,
		/// which completes the load later.
		/// </summary>
		public static void LoadLevel (string name) {
			levels.Add (name);
			Host.scene.RemoveAll (g => !g.keep);
			Host.build?.Invoke (name);
		}

		public static void Quit () {
			quit = true;
		}

		public static void OpenURL (string url) {
			openedURL = url;
		}
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> prefs = new Dictionary<string, int> ();

		public static bool HasKey (string key) => prefs.ContainsKey (key);

		public static int GetInt (string key) => prefs.GetValueOrDefault (key);

		public static void SetInt (string key, int value) {
			prefs [key] = value;
		}

		// Prefs are kept in memory only.
		public static void Save () {
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// The first Camera in the scene is returned whatever its tag or enabled state, unlike
		/// Unity, which looks for an enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Host.scene.SelectMany (g => g.components).OfType<Camera> ().FirstOrDefault ();
	}

	public class Animator : Behaviour {
		public string state;

		public void Play (string stateName, int layer, float normalizedTime) {
			state = stateName;
		}
	}

	public class Collider2D : Behaviour {
		public Vector2 size;

		public Bounds bounds => new Bounds { max = new Vector3 (transform.position.x + size.x / 2, transform.position.y + size.y / 2, transform.position.z) };
	}

	public class Collision2D {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class Texture2D : Object {
		public int width, height;
	}

	public class Sprite : Object {
		public Texture2D texture;

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture };
		}
	}

	// Reads the bytes at a file:// URL when made; a coroutine that yields it resumes next frame.
	public class WWW {
		byte[] bytes;
		public string error;

		public WWW (string url) {
			try {
				bytes = System.IO.File.ReadAllBytes (new System.Uri (url).LocalPath);
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public void Dispose () {
			bytes = null;
		}

		// Width and height come from the PNG header.
		public Texture2D texture => new Texture2D { width = BinaryPrimitives.ReadInt32BigEndian (bytes.AsSpan (16)), height = BinaryPrimitives.ReadInt32BigEndian (bytes.AsSpan (20)) };
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public UnityEvent onClick = new UnityEvent ();
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction> ();

		public void AddListener (UnityAction call) {
			calls.Add (call);
		}

		public void Invoke () {
			foreach (UnityAction c in calls.ToArray ()) {
				c ();
			}
		}
	}
}
