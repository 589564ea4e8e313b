// Stand-in of the Unity engine for running the scripts here: Rigidbody, moved by Physics.Step by its
// velocity under gravity; a body with a solid collider of its own comes to rest on solid colliders below it.
using System;

namespace UnityEngine {
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component {
		Vector3 v, w;
		internal Vector3 pendingAcceleration;
		internal bool sleeping;

		public float mass = 1f;
		public float drag = 0f;
		public bool useGravity = true;
		public bool isKinematic;

		public Rigidbody() { }

		public Vector3 velocity { get { return v; } set { v = value; sleeping = false; } }
		public Vector3 angularVelocity { get { return w; } set { w = value; sleeping = false; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) {
			sleeping = false;
			switch (mode) {
				case ForceMode.Force: pendingAcceleration += force / mass; break;
				case ForceMode.Acceleration: pendingAcceleration += force; break;
				case ForceMode.Impulse: v += force / mass; break;
				case ForceMode.VelocityChange: v += force; break;
			}
		}
		// The turning part is left out: the force moves the body as if applied at its centre.
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force, ForceMode.Force); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }
		public void MovePosition(Vector3 position) { transform.position = position; }

		public void Sleep() { sleeping = true; v = w = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }

		// One physics step.
		internal void Step(float dt) {
			if (isKinematic || sleeping || dt <= 0f) { pendingAcceleration = Vector3.zero; return; }
			v += pendingAcceleration * dt;
			pendingAcceleration = Vector3.zero;
			if (useGravity) v += Physics.gravity * dt;
			v *= Mathf.Clamp01(1f - drag * dt);
			w *= Mathf.Clamp01(1f - 0.05f * dt);
			Vector3 motion = v * dt;
			Collider own = GetComponent<Collider>();
			if (own != null && own.enabled && !own.isTrigger && motion.y < 0f) {
				float bottom = own.bounds.min.y;
				float ground;
				if (Physics.GroundBelow(own, own.bounds, motion, 0f, out ground) && bottom + motion.y < ground) {
					motion.y = ground - bottom;
					v = Vector3.zero;
					w = Vector3.zero;
				}
			}
			transform.position += motion;
			if (w.sqrMagnitude > 1e-12f)
				transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
			if (v.sqrMagnitude < 1e-4f && w.sqrMagnitude < 1e-4f) sleeping = true;
		}
	}
}
