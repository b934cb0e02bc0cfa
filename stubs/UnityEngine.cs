// Stand-in for the Unity engine: only the members that the scripts in src/ call, and a small Engine that plays
// their frames on a game clock of fixed 0.02 s steps. The host, example/Program.cs, lays out each scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component { public Vector3 position; }

	public class MonoBehaviour : Component
	{
		internal bool started;
		/// <summary>
		/// Unlike Unity, this returns no Coroutine handle. Every value the routine yields must be a
		/// WaitForSeconds, because Engine.Resume casts it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }
	}

	public class GameObject
	{
		public string name;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }
	}

	public class Camera : Component
	{
		public float aspect;
		/// <summary>
		/// Unity returns the first enabled camera tagged MainCamera. This stub ignores tags and
		/// takes the first object, in creation order, that has any Camera.
		/// </summary>
		public static Camera main { get { return Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
		/// <summary>
		/// Unity maps screen pixels to world space through the camera. This stub returns the
		/// position unchanged, so a screen point is already a world point.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class Collider2D : Component { public bool enabled = true; }

	public class BoxCollider2D : Collider2D { }

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D
	{
		// Every box is one unit wide and high around its object. The scripts cast with a zero direction.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			RaycastHit2D hit = new RaycastHit2D();
			hit.collider = Engine.objects.Select(o => o.GetComponent<Collider2D>()).FirstOrDefault(c => c != null && c.enabled
				&& Math.Abs(c.transform.position.x - origin.x) <= 0.5f && Math.Abs(c.transform.position.y - origin.y) <= 0.5f);
			return hit;
		}
	}

	public class Sprite { public string name; }

	public class SpriteRenderer : Component { public Sprite sprite; }

	public class TextMesh : Component { public string text; }

	public class Animation : Component
	{
		/// <summary>
		/// Unity plays the object's default clip. This stub plays nothing and only writes a log
		/// line.
		/// </summary>
		public void Play() { Engine.Say(gameObject.name + " animation plays"); }
	}

	public class Animator : Component
	{
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Input
	{
		internal static bool down;
		public static Vector3 mousePosition;
		/// <summary>
		/// Unity reports any mouse button. This stub answers only for button 0.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
	}

	public static class Application
	{
		public static void LoadLevel(int index) { Engine.next = index; }
		public static void LoadLevel(string name) { Engine.next = Engine.scenes.FindIndex(s => s.name == name); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Say("" + message); }
	}

	// Not Unity's own API: the engine's part, driven by the host and the tests.
	public static class Engine
	{
		public const float step = 0.02f;
		public static float time;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<(string name, Action layout)> scenes;
		public static List<(float time, string text)> log = new List<(float, string)>();
		internal static int? next;
		private static List<(IEnumerator routine, float wake)> routines = new List<(IEnumerator, float)>();

		public static void Say(string text)
		{
			log.Add((time, text));
			Console.WriteLine("[" + time.ToString("0.00") + "] " + text);
		}

		// Runs the coroutine up to its next yield, a WaitForSeconds.
		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((routine, time + ((WaitForSeconds)routine.Current).seconds));
		}

		public static void Begin(params (string name, Action layout)[] layouts)
		{
			scenes = layouts.ToList();
			time = 0;
			log.Clear();
			Load(0);
			Frame();
		}

		public static void Load(int index)
		{
			next = null;
			objects.Clear();
			routines.Clear();
			Say("load " + scenes[index].name);
			scenes[index].layout();
		}

		// One frame at the current time: Start where it has not run, Update, then the coroutines that are due.
		public static void Frame()
		{
			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours)
				Call(b, "Update");
			List<(IEnumerator routine, float wake)> waiting = routines;
			routines = new List<(IEnumerator, float)>();
			foreach ((IEnumerator routine, float wake) r in waiting)
			{
				if (r.wake <= time + 0.001f)
					Resume(r.routine);
				else
					routines.Add(r);
			}
			if (next != null)
				Load(next.Value);
		}

		private static void Call(MonoBehaviour b, string method)
		{
			b.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.Invoke(b, null);
		}

		public static void Step()
		{
			time = (float)Math.Round(time + step, 2);
			Frame();
		}

		public static void Wait(float seconds)
		{
			for (float end = time + seconds - 0.001f; time < end; )
				Step();
		}

		// One frame with the mouse button down at the position.
		public static void Tap(Vector3 position)
		{
			Input.mousePosition = position;
			Input.down = true;
			Step();
			Input.down = false;
		}
	}
}
