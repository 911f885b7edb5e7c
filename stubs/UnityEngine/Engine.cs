// Stand-in for the engine's frame loop and its static services (Application, Resources, Time,
// Input, PlayerPrefs, Debug). Engine itself, Input.Hold and Application.quit are not the engine's:
// the example and the tests use them to name scenes and prefabs, run frames, hold keys and reset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		internal static int nextId;
		internal static float time;
		internal static bool building;
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Action> endOfFrame = new List<Action>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		// One frame: Start, Update, coroutines, trigger messages, what was left for the frame's end,
		// then a pending load and destroys.
		public static void Frame()
		{
			time += Time.deltaTime;
			List<MonoBehaviour> live = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start", null);
			}
			foreach (MonoBehaviour b in live.Where(Live))
				Call(b, "Update", null);
			foreach (Coroutine co in coroutines.ToList())
				if (!Live(co.owner) || ((co.wait -= Time.deltaTime) <= 0f && !co.Next()))
					coroutines.Remove(co);
			// Trigger messages come after Update and coroutines here; Unity sends them in its
			// physics step before Update, and this loop never calls FixedUpdate or LateUpdate.
			Triggers();
			foreach (Action action in endOfFrame.ToList())
			{
				endOfFrame.Remove(action);
				action();
			}
			if (Application.pending != null)
				Load();
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= time).ToList())
			{
				destroys.Remove(d);
				Kill(d.Key);
			}
			Input.EndFrame();
		}

		public static void Reset()
		{
			foreach (GameObject o in objects.ToList())
				Kill(o);
			destroys.Clear();
			coroutines.Clear();
			endOfFrame.Clear();
			touching.Clear();
			Application.pending = null;
			Application.quit = false;
			Time.timeScale = 1f;
			Input.held.Clear();
			Input.EndFrame();
			PlayerPrefs.DeleteAll();
		}

		// Takes a built object out of the scene so that it only serves as a prefab.
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Prefab(child.gameObject);
			return go;
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Load()
		{
			string name = Application.pending;
			Application.pending = null;
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build");
				return;
			}
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.dontDestroy).ToList())
				Kill(o);
			touching.Clear();
			building = true;
			scenes[name]();
			building = false;
			Application.loadedLevelName = name;
			foreach (GameObject o in objects.ToList())
				Awake(o);
		}

		// Awake for the scripts of an object that has become active, and of its active children.
		internal static void Awake(GameObject go)
		{
			if (building || !go.activeInHierarchy || !objects.Contains(go))
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
			foreach (Transform child in go.transform.children.ToList())
				Awake(child.gameObject);
		}

		static void Kill(Object o)
		{
			// Destroying sends no OnDestroy message here, unlike Unity.
			o.destroyed = true;
			if (o is GameObject go)
			{
				objects.Remove(go);
				go.transform.SetParent(null);
				foreach (Component c in go.components)
					c.destroyed = true;
				foreach (Transform child in go.transform.children.ToList())
					Kill(child.gameObject);
			}
			else
				((Component)o).gameObject.components.Remove((Component)o);
		}

		static void Triggers()
		{
			List<BoxCollider2D> colliders = Physics2D.Colliders().ToList();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					BoxCollider2D a = colliders[i], b = colliders[j];
					// Any overlap with a trigger counts here; Unity also needs a Rigidbody2D on
					// one of the two objects.
					if ((a.isTrigger || b.isTrigger) && a.Overlaps(b))
						now.Add(a.id < b.id ? (a, b) : (b, a));
				}
			foreach ((BoxCollider2D a, BoxCollider2D b) in now.Where(p => !touching.Contains(p)).ToList())
			{
				a.gameObject.SendMessage("OnTriggerEnter2D", b);
				b.gameObject.SendMessage("OnTriggerEnter2D", a);
			}
			foreach ((BoxCollider2D a, BoxCollider2D b) in touching.Where(p => !now.Contains(p)).ToList())
			{
				a.gameObject.SendMessage("OnTriggerExit2D", b);
				b.gameObject.SendMessage("OnTriggerExit2D", a);
			}
			touching = now;
		}

		// Runs a script's message as the engine does: only if declared, and an exception is logged.
		internal static void Call(MonoBehaviour b, string method, object value)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + method + ": " + e.InnerException.Message);
			}
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static bool quit;
		internal static string pending;

		public static void LoadLevel(string name) { pending = name; }
		/// <summary>
		/// Only sets a flag that Program's loop reads; Unity's Quit closes the player.
		/// </summary>
		public static void Quit() { quit = true; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			if (!Engine.prefabs.ContainsKey(path))
				return null;
			bool building = Engine.building;
			Engine.building = true;
			GameObject go = Engine.prefabs[path]();
			Engine.building = building;
			return Engine.Prefab(go);
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>
		/// Every frame lasts exactly 1/60 of a scaled second here, whereas Unity measures real
		/// frame time.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public enum KeyCode { Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input
	{
		internal static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		// Holds the key for the next frames; it counts as pressed down in the first of them.
		public static void Hold(KeyCode key, int frames)
		{
			held[key] = frames;
			down.Add(key);
		}

		internal static void EndFrame()
		{
			down.Clear();
			foreach (KeyCode key in held.Keys.ToList())
				if (--held[key] <= 0)
					held.Remove(key);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Holds only ints, kept in memory for the process; Unity's PlayerPrefs also stores floats
		/// and strings and saves them to disk.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		/// <summary>
		/// Draws nothing here; Unity shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
