// Stand-in of the Unity engine for running the scripts here: Physics. Raycasts and overlaps test the
// world bounds of the enabled colliders of active objects; Step moves rigidbodies and sends the
// trigger messages. A trigger pair needs no Rigidbody here: any enabled collider overlapping an
// enabled trigger counts, but two triggers meet only when one has a Rigidbody, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Physics {
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// Trigger pairs touching after the last step, keyed by the two instance ids.
		static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

		internal static void Reset() {
			touching.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
		}

		internal static Collider[] Colliders(int layerMask) {
			List<Collider> list = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider))) {
				Collider c = (Collider)o;
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0) list.Add(c);
			}
			return list.ToArray();
		}

		// The ray against one collider's box.
		internal static bool Cast(Collider c, Ray ray, float maxDistance, out RaycastHit hit) {
			hit = new RaycastHit();
			Bounds b = c.bounds;
			float d;
			if (!b.IntersectRay(ray, out d) || d > maxDistance) return false;
			Vector3 p = ray.GetPoint(d);
			// When IntersectRay gives a distance that is not above zero, the hit is still
			// reported, with its normal pointing back along the ray; Unity's raycast does not
			// report a collider that the ray starts inside.
			Vector3 n = -ray.direction;
			if (d > 0f) {
				Vector3 lo = p - b.min, hi = b.max - p;
				float best = float.MaxValue;
				for (int i = 0; i < 3; i++) {
					if (lo[i] < best) { best = lo[i]; n = Vector3.zero; n[i] = -1f; }
					if (hi[i] < best) { best = hi[i]; n = Vector3.zero; n[i] = 1f; }
				}
			}
			hit.point = p;
			hit.normal = n;
			hit.distance = d;
			hit.collider = c;
			return true;
		}

		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray, distance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			return RaycastAll(new Ray(origin, direction), distance, layerMask);
		}
		// Nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) {
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask)) {
				RaycastHit h;
				if (Cast(c, ray, distance, out h)) hits.Add(h);
			}
			// Unity's RaycastAll does not promise any order for its hits, so code that takes the
			// first hit as the nearest only works here because of this sort.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray) { RaycastHit h; return Raycast(ray, out h, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance) { RaycastHit h; return Raycast(ray, out h, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit h; return Raycast(ray, out h, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			return Raycast(new Ray(origin, direction), out hitInfo, distance, DefaultRaycastLayers);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(new Ray(origin, direction)); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(new Ray(origin, direction), distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) {
			return Raycast(new Ray(origin, direction), distance, layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) {
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Colliders(layerMask))
				if (c.bounds.SqrDistance(position) <= radius * radius) list.Add(c);
			return list.ToArray();
		}

		// The highest top of the solid colliders (and terrains) under a box that moves by motion, no
		// higher than its bottom plus stepOffset. Character controllers are not ground.
		internal static bool GroundBelow(Collider self, Bounds box, Vector3 motion, float stepOffset, out float ground) {
			ground = float.NegativeInfinity;
			Vector3 lo = box.min + new Vector3(motion.x, 0f, motion.z), hi = box.max + new Vector3(motion.x, 0f, motion.z);
			float limit = box.min.y + stepOffset + 1e-4f;
			foreach (Collider c in Colliders(AllLayers)) {
				if (c.isTrigger || c.gameObject == self.gameObject || c is CharacterController) continue;
				Bounds b = c.bounds;
				if (b.max.x < lo.x || b.min.x > hi.x || b.max.z < lo.z || b.min.z > hi.z) continue;
				if (b.max.y <= limit && b.max.y > ground) ground = b.max.y;
			}
			foreach (Object o in Object.FindObjectsOfType(typeof(Terrain))) {
				Terrain t = (Terrain)o;
				if (!t.enabled) continue;
				float h = t.transform.position.y + t.SampleHeight(box.center + motion);
				if (h <= limit && h > ground) ground = h;
			}
			return ground > float.NegativeInfinity;
		}

		// One physics step, after FixedUpdate: rigidbodies, then the trigger messages.
		internal static void Step(float dt) {
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody))) ((Rigidbody)o).Step(dt);

			Collider[] all = Colliders(AllLayers);
			Bounds[] boxes = new Bounds[all.Length];
			for (int i = 0; i < all.Length; i++) boxes[i] = all[i].bounds;
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			List<Collider[]> entered = new List<Collider[]>(), stayed = new List<Collider[]>(), exited = new List<Collider[]>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++) {
					Collider a = all[i], b = all[j];
					// Pairs of two solid colliders are skipped, so no OnCollisionEnter,
					// OnCollisionStay or OnCollisionExit message is ever sent here, unlike Unity,
					// which sends them when a Rigidbody is involved.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (a.isTrigger && b.isTrigger && a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
					if (a.gameObject == b.gameObject || !boxes[i].Intersects(boxes[j])) continue;
					long key = Key(a, b);
					Collider[] pair = new[] { a, b };
					now[key] = pair;
					if (touching.ContainsKey(key)) stayed.Add(pair); else entered.Add(pair);
				}
			foreach (KeyValuePair<long, Collider[]> e in touching)
				if (!now.ContainsKey(e.Key)) exited.Add(e.Value);
			touching = now;

			foreach (Collider[] p in exited) Tell(p, "OnTriggerExit");
			foreach (Collider[] p in entered) Tell(p, "OnTriggerEnter");
			foreach (Collider[] p in stayed) Tell(p, "OnTriggerStay");
		}

		static long Key(Collider a, Collider b) {
			long x = (uint)a.GetInstanceID(), y = (uint)b.GetInstanceID();
			return x < y ? (x << 32) | y : (y << 32) | x;
		}

		// To both objects, each with the other's collider; a destroyed or inactive side hears nothing.
		static void Tell(Collider[] pair, string message) {
			for (int k = 0; k < 2; k++) {
				Collider self = pair[k], other = pair[1 - k];
				GameObject go = self.gameObject;
				if (go == null || !go.activeInHierarchy) continue;
				go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
