// Stand-in for Prime31's CharacterController2D: move(delta) moves the object and lands it on the
// top of the highest platformMask collider that its box crosses on the way down (no walls and no
// ceilings); one-way platforms are skipped in the frame ignoreOneWayPlatformsThisFrame is set.
using System;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class CharacterController2D : MonoBehaviour
	{
		public event Action<RaycastHit2D> onControllerCollidedEvent;
		public event Action<Collider2D> onTriggerEnterEvent, onTriggerExitEvent;
		public LayerMask platformMask, oneWayPlatformMask;
		public bool ignoreOneWayPlatformsThisFrame;
		public bool isGrounded { get; private set; }
		public Vector3 velocity;

		public void move(Vector3 deltaMovement)
		{
			BoxCollider2D box = GetComponent<BoxCollider2D>();
			Vector3 start = transform.position, end = start + deltaMovement;
			float bottom = box.center.y - box.size.y / 2f;
			int mask = ignoreOneWayPlatformsThisFrame ? platformMask & ~oneWayPlatformMask : platformMask;
			BoxCollider2D ground = null;
			if (deltaMovement.y <= 0f)
				foreach (BoxCollider2D c in Physics2D.Colliders().Where(c => !c.isTrigger && c != box && (mask & (1 << c.gameObject.layer)) != 0))
				{
					float top = c.center.y + c.size.y / 2f;
					if (top <= bottom + 0.0001f && top >= bottom + deltaMovement.y && (ground == null || top > ground.center.y + ground.size.y / 2f)
						&& Mathf.Abs(end.x + box.offset.x - c.center.x) < (box.size.x + c.size.x) / 2f)
						ground = c;
				}
			isGrounded = ground != null;
			if (isGrounded)
				end.y = ground.center.y + ground.size.y / 2f - box.offset.y + box.size.y / 2f;
			transform.position = end;
			if (Time.deltaTime > 0f)
				velocity = (end - start) / Time.deltaTime;
			ignoreOneWayPlatformsThisFrame = false;
			if (isGrounded && onControllerCollidedEvent != null)
				onControllerCollidedEvent(new RaycastHit2D { collider = ground, normal = new Vector2(0f, 1f) });
		}
	}
}
