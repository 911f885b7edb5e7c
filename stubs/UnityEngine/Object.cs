// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, coroutines and the editor attributes). No engine runs here: these keep
// the scripts' objects in one scene list that Engine drives frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal int id = ++Engine.nextId;

		public static implicit operator bool(Object o) { return !(o == null); }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }

		public static void Destroy(Object obj, float t = 0f) { Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Engine.time + t)); }

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).dontDestroy = true;
		}

		/// <summary>
		/// The rotation argument is ignored here, while Unity gives the copy that rotation; the
		/// cast also accepts only a GameObject, where Unity can copy any object, a component
		/// included.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			return copy;
		}

		// Copies the object with its children and components, then points every reference that
		// the copy's components hold into the original at the matching part of the copy.
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, null, map);
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object value = f.GetValue(c) as Object;
						if (!ReferenceEquals(value, null) && map.ContainsKey(value))
							f.SetValue(c, map[value]);
					}
			Engine.Awake(copy);
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone copies every field, private and unserialized ones too, and the
				// copy shares lists and arrays with the original, whereas Unity copies only
				// serialized fields and gives the copy its own collections.
				Component clone = (Component)c.MemberwiseClone();
				clone.destroyed = false;
				clone.id = ++Engine.nextId;
				if (clone is MonoBehaviour b)
					b.awoken = b.started = false;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal bool active = true, dontDestroy;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			Engine.Awake(this);
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			Engine.Awake(this);
			return c;
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform
		{
			get
			{
				if (destroyed)
					throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
				return gameObject.transform;
			}
		}
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started: " + GetType().Name + " has no such method");
				return null;
			}
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			if (co.Next())
				Engine.coroutines.Add(co);
			return co;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wait;

		internal bool Next()
		{
			if (!routine.MoveNext())
				return false;
			// Any yielded value other than WaitForSeconds, including a Coroutine, counts as a wait
			// of zero here, whereas Unity waits for a yielded coroutine to finish.
			wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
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
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 localEulerAngles;
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// World position is just the sum of local positions up the parent chain, so a parent's
		/// scale and rotation play no part here, unlike in Unity.
		/// </summary>
		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 p = position;
				SetParent(value);
				position = p;
			}
		}

		internal void SetParent(Transform value)
		{
			if (!ReferenceEquals(mParent, null))
				mParent.children.Remove(this);
			mParent = value;
			if (!ReferenceEquals(value, null))
				value.children.Add(this);
		}

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Angles are simply added and never wrapped, so they can go negative or past 360, while
		/// Unity reports localEulerAngles within 0 to 360.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { localEulerAngles += new Vector3(xAngle, yAngle, zAngle); }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored, so AddComponent adds nothing more here, while Unity also
		/// adds the required component.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	public class HideInInspector : Attribute { }
}
