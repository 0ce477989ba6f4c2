// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI), which cannot run here: only the members
// that src/ calls, plus the host's part in Engine (a fresh start, frames, taps). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class SerializeField : Attribute { }

	/// <summary>As in Unity, an object that a fresh start has destroyed compares equal to null.</summary>
	public class Object {
		internal bool destroyed;

		public Object() { Engine.objects.Add(this); }

		static object Live(Object o) { return o is null || o.destroyed ? null : o; }
		public static bool operator ==(Object a, Object b) { return Live(a) == Live(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object FindObjectOfType(Type type) {
			return Engine.behaviours.Find(b => type.IsInstanceOfType(b));
		}
	}

	public class GameObject : Object {
		public readonly string name;
		public readonly Transform transform;
		private bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
		}

		public bool activeInHierarchy { get { return active; } }

		/// <summary>The first activation wakes the behaviours added while inactive: Awake, then OnEnable.</summary>
		public void SetActive(bool value) {
			active = value;
			if (value) foreach (var b in Engine.behaviours.FindAll(b => b.gameObject == this && !b.awake)) b.Wake();
		}

		public Component AddComponent(Type type) {
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			if (component is MonoBehaviour b) {
				Engine.behaviours.Add(b);
				if (active) b.Wake();
			}
			return component;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Behaviour : Component {
		private bool on = true;

		public bool enabled {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				if (gameObject.activeInHierarchy) Call(value ? "OnEnable" : "OnDisable");
			}
		}

		internal void Call(string method) {
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		internal void Wake() {
			awake = true;
			Call("Awake");
			if (enabled) Call("OnEnable");
		}

		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Engine.now + time)); }

		/// <summary>Runs the routine to its first yield now; Engine steps it on from there.</summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Step(new Engine.Routine { body = routine }); }

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>The host's part, which Unity does: a fresh start, frames of game time and taps.</summary>
	public static class Engine {
		public const float FrameTime = 1 / 32f;

		internal class Routine { public IEnumerator body; public double at; }

		internal static readonly List<Object> objects = new List<Object>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static double now;

		/// <summary>As if the game were started anew: every object destroyed, nothing saved, time at 0.</summary>
		public static void Restart() {
			foreach (var o in objects) o.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			routines.Clear();
			now = 0;
			Time.timeScale = 1;
			PlayerPrefs.values.Clear();
			Application.loadedLevelName = null;
		}

		/// <summary>Start once before the first Update, Update, then the Invokes and coroutines that are due.</summary>
		public static void Frame() {
			Time.deltaTime = FrameTime * Time.timeScale;
			foreach (var b in behaviours.ToArray()) {
				if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
				if (!b.started) {
					b.started = true;
					b.Call("Start");
				}
				b.Call("Update");
			}
			now += Time.deltaTime;
			foreach (var due in invokes.FindAll(i => i.at <= now)) {
				invokes.Remove(due);
				due.owner.Call(due.method);
			}
			foreach (var routine in routines.FindAll(r => r.at <= now)) Step(routine);
			Input.down = false;
		}

		public static void Run(float seconds) {
			for (int i = 0; i < seconds / FrameTime; i++) Frame();
		}

		/// <summary>A tap at a screen point, seen by Input for one frame.</summary>
		public static void Tap(Vector3 point) {
			Input.mousePosition = point;
			Input.down = true;
			Frame();
		}

		internal static void Step(Routine routine) {
			routines.Remove(routine);
			if (!routine.body.MoveNext()) return;
			routine.at = now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			routines.Add(routine);
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Its screen rect is its position in viewport units times the screen size, plus its pixelInset.</summary>
	public class GUITexture : Component {
		public Rect pixelInset;

		public Rect GetScreenRect() {
			return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Component {
		public string text;
		public int fontSize;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector3 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out var value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Random {
		static readonly System.Random source = new System.Random();

		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) { return source.Next(min, max); }
	}

	public static class Mathf {
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Screen {
		public static int width = 1280, height = 800;
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Input {
		internal static bool down;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) {
			loadedLevelName = name;
			Debug.Log("Application.LoadLevel(" + name + ")");
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { }
}
