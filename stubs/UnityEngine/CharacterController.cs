// Stand-in of the Unity engine for running the scripts here: CharacterController, an upright capsule
// collider moved by Move. Sideways it passes through everything; downwards it stops on the top of a
// solid collider (or terrain) under it, and is grounded then.
using System;

namespace UnityEngine {
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider {
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public float stepOffset = 0.3f;

		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		float fallSpeed;

		public CharacterController() { }

		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
				float h = Mathf.Max(height * Mathf.Abs(s.y), 2f * r);
				return new Bounds(transform.TransformPoint(center), new Vector3(2f * r, h, 2f * r));
			}
		}

		public CollisionFlags Move(Vector3 motion) {
			if (!enabled) return CollisionFlags.None;
			CollisionFlags flags = CollisionFlags.None;
			Bounds box = bounds;
			float ground;
			if (motion.y <= 0f && Physics.GroundBelow(this, box, motion, stepOffset, out ground) && box.min.y + motion.y <= ground) {
				motion.y = ground - box.min.y;
				flags |= CollisionFlags.Below;
			}
			Vector3 before = transform.position;
			transform.position = before + motion;
			velocity = Time.deltaTime > 0f ? (transform.position - before) / Time.deltaTime : Vector3.zero;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			collisionFlags = flags;
			return flags;
		}

		// Speed in units a second, sideways only; gravity pulls while not grounded.
		public bool SimpleMove(Vector3 speed) {
			float dt = Time.deltaTime;
			fallSpeed = (isGrounded ? 0f : fallSpeed) + Physics.gravity.y * dt;
			Move(new Vector3(speed.x, 0f, speed.z) * dt + Vector3.up * (fallSpeed * dt));
			if (isGrounded) fallSpeed = 0f;
			return isGrounded;
		}
	}
}
