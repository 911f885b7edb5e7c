// Stand-in for the engine's 2D physics and audio parts: box colliders that the frame loop checks
// for trigger overlaps, Physics2D.Linecast against them, a Rigidbody2D that only holds its values
// (nothing is simulated) and an AudioSource that prints the name of the object it plays on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		public Vector2 offset;

		internal Vector2 center { get { return (Vector2)transform.position + offset; } }

		internal bool Overlaps(BoxCollider2D other)
		{
			Vector2 a = center, b = other.center;
			return Mathf.Abs(a.x - b.x) < (size.x + other.size.x) / 2f && Mathf.Abs(a.y - b.y) < (size.y + other.size.y) / 2f;
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float gravityScale;
		public Vector2 velocity;

		public void AddForce(Vector2 force) { }
		public void AddTorque(float torque) { }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 normal;

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		internal static IEnumerable<BoxCollider2D> Colliders()
		{
			return Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled);
		}

		// The collider in the mask that the segment from start to end meets first.
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			var hit = new RaycastHit2D();
			float nearest = float.MaxValue;
			foreach (BoxCollider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				float enter = 0f, exit = 1f;
				if (Slab(start.x, end.x - start.x, c.center.x, c.size.x / 2f, ref enter, ref exit)
					&& Slab(start.y, end.y - start.y, c.center.y, c.size.y / 2f, ref enter, ref exit) && enter < nearest)
				{
					nearest = enter;
					hit.collider = c;
				}
			}
			return hit;
		}

		// Narrows [enter, exit] to the part of the segment inside the box along one axis.
		static bool Slab(float from, float delta, float center, float half, ref float enter, ref float exit)
		{
			if (delta == 0f)
				return Mathf.Abs(from - center) <= half;
			float t1 = (center - half - from) / delta, t2 = (center + half - from) / delta;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("sound: " + gameObject.name);
		}

		public void Stop() { isPlaying = false; }
	}
}
