// Stand-in for the Unity engine (namespace UnityEngine): a plain engine with no rendering, physics or
// sound that runs the game's scripts frame by frame as Unity would. Engine, at the end, is the host's
// side that Unity keeps inside: one frame step, level builders, prefabs and the quit flag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		internal bool destroyed;
		public virtual string name { get => ownName; set => ownName = value; }
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		// Clones the whole hierarchy. The components' public fields, those that Unity serializes, are
		// copied, and those that point inside the hierarchy point at the clones.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only public fields are copied and the rotation argument is ignored. Unity also
			// copies private fields marked SerializeField and applies the rotation. The original
			// must be a GameObject here, while Unity also clones a component passed on its own.
			var map = new Dictionary<object, object>();
			var copy = ((GameObject)original).Clone(null, map);
			foreach (var pair in map)
				if (pair.Key is Component and not Transform)
					foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						var value = field.GetValue(pair.Key);
						field.SetValue(pair.Value, value != null && map.TryGetValue(value, out var inside) ? inside : value);
					}
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			foreach (var b in Engine.Behaviours(copy))
				Engine.Wake(b);
			return copy;
		}

		/// <summary>
		/// Destroy on a component does nothing in this stub, whereas Unity removes that component.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o && o is GameObject g)
				Engine.doomed.Add(g);
		}

		public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new();
		internal bool active = true, kept;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.roots.Add(transform);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		internal bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag is set. Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive(bool value) => active = value;
		public static GameObject Find(string name) => Engine.Scene(true).FirstOrDefault(g => g.name == name);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { go = this };
			components.Add(c);
			return c;
		}

		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		internal T C<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public GUITexture guiTexture => C<GUITexture>();
		public GUIText guiText => C<GUIText>();
		public AudioSource audio => C<AudioSource>();
		public ParticleSystem particleSystem => C<ParticleSystem>();

		// Calls the method on every script of the object; one that returns IEnumerator runs as a coroutine.
		public void SendMessage(string methodName, object value = null)
		{
			bool found = false;
			foreach (var b in GetComponents<MonoBehaviour>())
				found |= Engine.Call(b, methodName, value);
			if (!found)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		internal GameObject Clone(Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(name) { active = active };
			map[this] = go;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			go.transform.eulerAngles = transform.eulerAngles;
			foreach (var c in components.Where(c => c is not Transform))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType());
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in transform.children.ToList())
				child.gameObject.Clone(go.transform, map);
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public GUITexture guiTexture => go.guiTexture;
		public GUIText guiText => go.guiText;
		public AudioSource audio => go.audio;
		public ParticleSystem particleSystem => go.particleSystem;
		public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
	}

	public class Transform : Component
	{
		Transform up;
		internal readonly List<Transform> children = new();
		public Vector3 localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// World position here is the plain sum of local positions up the chain. Unity also
			// applies each parent's rotation and scale.
			get => up == null ? localPosition : up.position + localPosition;
			set => localPosition = up == null ? value : value - up.position;
		}

		public Transform parent { get => up; set => SetParent(value, true); }

		internal void SetParent(Transform p, bool keepWorld)
		{
			var world = position;
			(up == null ? Engine.roots : up.children).Remove(this);
			up = p;
			(p == null ? Engine.roots : p.children).Add(this);
			if (keepWorld)
				position = world;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here. In Unity, setting enabled also calls OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public static void print(object message) => Debug.Log(message);

		/// <summary>
		/// Returns nothing here, and a coroutine stops only when its owner is destroyed. Unity
		/// returns a Coroutine and also stops it when the object is deactivated.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Engine.Routine { owner = this, steps = routine };
			if (r.Next())
				Engine.routines.Add(r);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public class GUIElement : Behaviour
	{
		// True when the point, in screen pixels, lies in the rect centred on the viewport position
		// with localScale as its size.
		public bool HitTest(Vector3 screenPosition)
		{
			var centre = transform.position;
			var size = transform.localScale;
			return go.activeInHierarchy
				&& Mathf.Abs(screenPosition.x / Screen.width - centre.x) <= Mathf.Abs(size.x) / 2
				&& Mathf.Abs(screenPosition.y / Screen.height - centre.y) <= Mathf.Abs(size.y) / 2;
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class GUIText : GUIElement
	{
		public string text;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The first camera found in the active scene. Unity takes an enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => Engine.Scene(true).Select(g => g.C<Camera>()).FirstOrDefault(c => c != null);
		public float aspect => (float)Screen.width / Screen.height;
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
	}

	public class Collider : Component
	{
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 velocity;
		}

		readonly List<Particle> live = new();
		public int particleCount => live.Count;

		// New particles rise at one unit a second.
		public void Emit(int count) => live.AddRange(Enumerable.Repeat(new Particle { velocity = new Vector3(0, 1, 0) }, count));

		public int GetParticles(Particle[] particles)
		{
			int n = Math.Min(particles.Length, live.Count);
			live.CopyTo(0, particles, 0, n);
			return n;
		}

		public void SetParticles(Particle[] particles, int size)
		{
			live.Clear();
			live.AddRange(particles.Take(size));
		}
	}

	public class Texture : Object
	{
		public readonly int width, height;

		public Texture(string name, int width, int height)
		{
			this.name = name;
			this.width = width;
			this.height = height;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
		public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public enum KeyCode { Escape, Menu, Mouse0, Mouse1, Mouse2 }

	// The host holds keys and mouse buttons down in held; each frame's edges come from the last two states.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static readonly HashSet<KeyCode> held = new();
		static HashSet<KeyCode> now = new(), last = new();

		internal static void Advance()
		{
			last = now;
			now = new HashSet<KeyCode>(held);
		}

		public static bool GetKey(KeyCode key) => now.Contains(key);
		public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !last.Contains(key);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => last.Contains(KeyCode.Mouse0 + button) && !now.Contains(KeyCode.Mouse0 + button);
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static readonly RuntimePlatform desktop = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
			: OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		public static RuntimePlatform platform = desktop;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate;

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quit = true;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.level = name;
			return Engine.loading = new AsyncOperation();
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory for this run only, while Unity writes them to disk.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static bool Approximately(float a, float b) => Math.Abs(a - b) <= 1e-6f * Math.Max(1, Math.Max(Math.Abs(a), Math.Abs(b)));
	}

	public static class Random
	{
		static readonly System.Random source = new();
		public static int Range(int min, int max) => source.Next(min, max);
	}

	public static class Resources
	{
		public static readonly Dictionary<string, Object> prefabs = new();
		/// <summary>
		/// The type argument is ignored, whereas Unity returns only an asset of that type.
		/// </summary>
		public static Object Load(string path, Type type) => prefabs.GetValueOrDefault(path);
	}

	public static class Engine
	{
		internal static readonly List<Transform> roots = new();
		internal static readonly List<GameObject> doomed = new();
		internal static readonly List<Routine> routines = new();
		internal static string level;
		internal static AsyncOperation loading;
		public static readonly Dictionary<string, Action> levels = new();
		public static bool quit;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			float until;

			bool Ready => steps.Current is AsyncOperation op ? op.isDone : Time.time >= until - 1e-4f;

			public bool Next()
			{
				try
				{
					if (!steps.MoveNext())
						return false;
				}
				catch (Exception e)
				{
					Debug.LogError(e.GetType().Name + ": " + e.Message);
					return false;
				}
				until = steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
				return true;
			}

			public bool Resume() => owner && (!Ready || Next());
		}

		// Takes an object out of the scene: it gets no Awake, Start or Update, and Find doesn't see it.
		public static GameObject Prefab(GameObject g)
		{
			roots.Remove(g.transform);
			return g;
		}

		// Any object of the scene by name, inactive ones too.
		public static GameObject Find(string name) => Scene(false).FirstOrDefault(g => g.name == name);

		public static void Broadcast(string message, object value)
		{
			foreach (var b in Behaviours(null))
				Call(b, message, value);
		}

		public static void Step()
		{
			// Each frame lasts exactly 1/60 s of game time, scaled by timeScale. Unity measures
			// the real time of each frame.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Input.Advance();
			var waiting = routines.ToList();
			var live = Behaviours(null);
			foreach (var b in live.Where(b => !b.awoken))
				Wake(b);
			foreach (var b in live.Where(b => b && b.enabled && !b.started))
			{
				b.started = true;
				Call(b, "Start", null);
			}
			foreach (var b in live.Where(b => b && b.enabled && b.started && b.go.activeInHierarchy))
				Call(b, "Update", null);
			foreach (var r in waiting.Where(r => !r.Resume()))
				routines.Remove(r);
			foreach (var g in doomed.ToList())
				DestroyNow(g);
			doomed.Clear();
			if (level == null)
				return;
			foreach (var t in roots.Where(t => !t.gameObject.kept).ToList())
				DestroyNow(t.gameObject);
			levels[level]();
			level = null;
			loading.isDone = true;
		}

		// Empties the scene and brings every setting back to its start.
		public static void Reset()
		{
			foreach (var t in roots.ToList())
				DestroyNow(t.gameObject);
			doomed.Clear();
			routines.Clear();
			level = null;
			quit = false;
			PlayerPrefs.values.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Input.held.Clear();
			Input.Advance();
			Input.Advance();
			Application.platform = Application.desktop;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			FacebookAndroid.logout();
			Social.localUser.authenticated = false;
			Social.reported.Clear();
		}

		internal static IEnumerable<GameObject> Scene(bool activeOnly) => Walk(roots, activeOnly);

		static IEnumerable<GameObject> Walk(List<Transform> level, bool activeOnly) =>
			level.ToList().Where(t => !activeOnly || t.gameObject.active)
				.SelectMany(t => Walk(t.children, activeOnly).Prepend(t.gameObject));

		internal static List<MonoBehaviour> Behaviours(GameObject root) =>
			(root == null ? Scene(true) : Walk(new List<Transform> { root.transform }, true))
				.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();

		internal static void Wake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake", null);
		}

		// Calls a script's method by name, as Unity calls its messages; an exception is logged and the
		// frame goes on.
		internal static bool Call(MonoBehaviour b, string name, object value)
		{
			var method = b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method == null)
				return false;
			try
			{
				var result = method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator routine)
					b.StartCoroutine(routine);
			}
			catch (Exception e)
			{
				e = e.InnerException ?? e;
				Debug.LogError(e.GetType().Name + ": " + e.Message + " in " + b.GetType().Name + "." + name);
			}
			return true;
		}

		static void DestroyNow(GameObject g)
		{
			if (g.destroyed)
				return;
			foreach (var child in g.transform.children.ToList())
				DestroyNow(child.gameObject);
			foreach (var b in g.GetComponents<MonoBehaviour>().Where(b => b.awoken))
				Call(b, "OnDestroy", null);
			g.transform.SetParent(null, false);
			roots.Remove(g.transform);
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
		}
	}
}
