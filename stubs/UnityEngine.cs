// Stand-in for the Unity engine, the host that runs the game's scripts: objects, components and their life
// (Awake, OnEnable, Start, Update, coroutines), scenes, time, input and the helpers that the scripts call.
// No physics and no rendering: the host (example/) builds the scenes, moves objects and delivers triggers,
// collisions and button presses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static (string name, Action build)[] scenes; // the build settings: index and name of each scene, and what builds it
		public static readonly List<GameObject> scene = new List<GameObject>(); // every live object of the loaded scenes
		internal static readonly Dictionary<Object, float> doomed = new Dictionary<Object, float>();
		internal static bool building;
		internal static int activeScene;

		// A new run of the game: nothing is kept, time starts again and the first scene is loaded.
		public static void Start(string persistentDataPath)
		{
			foreach (GameObject g in scene.ToList()) Object.Destroy(g);
			doomed.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Application.persistentDataPath = persistentDataPath;
			Load(0);
		}

		// A prefab: an object kept out of the scene, to be instantiated.
		public static GameObject Asset(GameObject prefab)
		{
			foreach (GameObject g in prefab.Tree()) scene.Remove(g);
			return prefab;
		}

		public static void Load(int index)
		{
			foreach (GameObject g in scene.Where(g => g.transform.parent == null && !g.kept).ToList()) Object.Destroy(g);
			activeScene = index;
			building = true;
			scenes[index].build();
			building = false;
			foreach (GameObject g in scene.Where(g => g.transform.parent == null).ToList()) g.Wake();
		}

		// One frame of the given length: coroutines resumed, Start before the first Update, Update, delayed destroys.
		public static void Frame(float seconds)
		{
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			// Unity resumes coroutines after Update; this stub resumes them first, before Start
			// and Update of the same frame.
			List<Behaviour> live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
			foreach (Behaviour b in live)
				foreach (Routine r in b.routines.ToList())
					if (b.Alive && !r.Step(Time.deltaTime)) b.routines.Remove(r);
			foreach (Behaviour b in live)
				if (b.Alive && b.enabled && !b.started) { b.started = true; b.Call("Start"); }
			foreach (Behaviour b in live)
				if (b.Alive && b.enabled) b.Call("Update");
			foreach (Object o in doomed.Keys.ToList())
				if ((doomed[o] -= Time.deltaTime) <= 0) { doomed.Remove(o); Object.Destroy(o); }
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = original.Copy();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!Host.building) copy.Wake();
			return copy;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			if (t > 0) { Host.doomed[obj] = t; return; }
			// A Destroy with no delay takes effect here at once; Unity defers it to the end of the
			// current frame's update loop.
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				g.Sleep();
				g.transform.parent = null;
				foreach (GameObject x in g.Tree().ToList())
				{
					x.destroyed = true;
					x.components.ForEach(c => c.destroyed = true);
					Host.scene.Remove(x);
				}
			}
			else
			{
				Component c = (Component)obj;
				if (c is Behaviour b && b.enabledCalled) b.Call("OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		public static void DestroyImmediate(Object obj) => Destroy(obj);
		/// <summary>
		/// This stub accepts only a GameObject, and a component throws on the cast; Unity's
		/// DontDestroyOnLoad also takes a component and keeps its whole object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a?.destroyed == true ? null : a, b?.destroyed == true ? null : b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.scene.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (!value) Sleep();
			active = value;
			if (value && !Host.building) Wake();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (!Host.building) Wake();
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public bool CompareTag(string tag) => this.tag == tag;
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Behaviour b in components.OfType<Behaviour>().ToList()) b.Call(methodName, value);
		}

		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

		// Awake for each component of the live tree that never had it, OnEnable for each that is not enabled yet.
		internal void Wake()
		{
			foreach (GameObject g in Tree().Where(g => g.activeInHierarchy && Host.scene.Contains(g)).ToList())
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
				{
					if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
					if (!b.destroyed && b.enabled && !b.enabledCalled) { b.enabledCalled = true; b.Call("OnEnable"); }
				}
		}

		internal void Sleep()
		{
			foreach (Behaviour b in Tree().SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.enabledCalled).ToList())
			{
				b.enabledCalled = false;
				b.Call("OnDisable");
			}
		}

		internal GameObject Copy()
		{
			GameObject g = new GameObject(name) { tag = tag, active = active };
			foreach (Component c in components) g.components.Add(c.Clone(g));
			foreach (Transform child in transform.children) child.gameObject.Copy().transform.parent = g.transform;
			g.transform.position = transform.position;
			g.transform.rotation = transform.rotation;
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public T[] GetComponentsInChildren<T>() => gameObject.Tree().SelectMany(g => g.components.OfType<T>()).ToArray();

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<T>() != null) return t.GetComponent<T>();
			return default;
		}

		internal virtual Component Clone(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, enabledCalled, started;
		internal List<Routine> routines = new List<Routine>();
		internal bool Alive => !destroyed && gameObject.activeInHierarchy;

		internal void Call(string method, object arg = null)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}

		internal override Component Clone(GameObject owner)
		{
			Behaviour b = (Behaviour)base.Clone(owner);
			b.awoken = b.enabledCalled = b.started = false;
			b.routines = new List<Routine>();
			return b;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { body = routine };
			if (r.Step(0)) routines.Add(r);
		}
	}

	internal class Routine
	{
		public IEnumerator body;
		float wait;

		// Runs the coroutine to its next yield once its wait is over; false when it has ended.
		public bool Step(float deltaTime)
		{
			if ((wait -= deltaTime) > 0) return true;
			if (!body.MoveNext()) return false;
			wait = (body.Current as WaitForSeconds)?.seconds ?? 0;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public int GetSiblingIndex() => parent.children.IndexOf(this);

		public void SetSiblingIndex(int index)
		{
			parent.children.Remove(this);
			parent.children.Insert(Math.Min(index, parent.children.Count), this);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public class HideInInspector : Attribute { }
	public class Header : Attribute { public Header(string header) { } }
	public class Material : Object { }
	public class TextAsset : Object { public byte[] bytes; }
	public class Collider : Component { }
	public class SphereCollider : Collider { }
	public class WheelCollider : Collider { }
	public class Collision { public ContactPoint[] contacts; }
	public struct ContactPoint { public Collider thisCollider; public Vector3 point; }
	public enum ForceMode { Impulse = 1 }
	public enum RigidbodyInterpolation { Interpolate = 1 }
	public enum RigidbodyConstraints { FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32 }
	public enum KeyCode { None = 0, Escape = 27 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyInterpolation interpolation;
		public RigidbodyConstraints constraints;
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode) { } // no physics here
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault();
	}

	// The clip plays for length seconds; at its end its event calls the named function on the object.
	public class Animator : Behaviour
	{
		public float length;
		public string animationEvent;
		float playing = -1;

		/// <summary>
		/// The state hash is ignored and the single clip restarts; Unity plays the named state.
		/// </summary>
		public void Play(int stateNameHash) => playing = 0;

		void Update()
		{
			if (playing < 0 || (playing += Time.deltaTime) < length) return;
			playing = -1;
			gameObject.SendMessage(animationEvent);
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
		public static int frameCount;
	}

	public static class Input
	{
		/// <summary>
		/// Only mouse button 0 and one held key exist in this stub; Unity tracks every button and
		/// key.
		/// </summary>
		public static bool touching; // the screen is touched: mouse button 0
		public static KeyCode key;   // the key held down
		public static bool GetMouseButton(int button) => button == 0 && touching;
		public static bool GetKey(KeyCode keyCode) => key == keyCode;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory only and are lost when the program ends; Unity writes PlayerPrefs
		/// to disk.
		/// </summary>
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class Application
	{
		public static string persistentDataPath;
		public static string identifier = "game";
	}

	public static class Resources
	{
		// The game's Resources folder, copied beside the build.
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".bytes");
			return File.Exists(file) ? new TextAsset { name = path, bytes = File.ReadAllBytes(file) } : null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public Color color; }
	public class Slider : Behaviour { public float value, maxValue; }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public int buildIndex; }

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };
		/// <summary>
		/// The scene is torn down and built inside this call; Unity loads it in the next frame.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) => Host.Load(sceneBuildIndex);
		public static void LoadScene(string sceneName) => Host.Load(Array.FindIndex(Host.scenes, s => s.name == sceneName));
	}
}
