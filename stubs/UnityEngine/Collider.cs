// Stand-in of the Unity engine for running the scripts here: Collider and its shapes. A collider is
// an axis-aligned world box (bounds) for raycasts, overlaps and triggers.
using System;

namespace UnityEngine {
	public class Collider : Component {
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public bool isTrigger;

		public Collider() { }

		// A unit box around the object, through its transform.
		public virtual Bounds bounds { get { return Bounds.Around(transform, Vector3.zero, Vector3.one); } }

		// The Rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			return enabled && Physics.Cast(this, ray, maxDistance, out hitInfo);
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds { get { return Bounds.Around(transform, center, size); } }
	}

	public class SphereCollider : Collider {
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
			}
		}
	}

	public class CapsuleCollider : Collider {
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1; // 0 x, 1 y, 2 z

		public override Bounds bounds {
			get {
				Vector3 size = Vector3.one * (2f * radius);
				size[direction] = Mathf.Max(height, 2f * radius);
				return Bounds.Around(transform, center, size);
			}
		}
	}

	// The mesh is not known here: a unit box.
	public class MeshCollider : Collider {
	}
}
