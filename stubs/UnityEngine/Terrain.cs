// Stand-in of the Unity engine for running the scripts here: Terrain, flat. Its height is the top of
// a collider on its object, else the object's own height.
namespace UnityEngine {
	public class Terrain : Behaviour {
		public Terrain() { }

		// The first enabled terrain of the scene.
		public static Terrain activeTerrain {
			get {
				foreach (Object o in Object.FindObjectsOfType(typeof(Terrain)))
					if (((Terrain)o).enabled) return (Terrain)o;
				return null;
			}
		}

		// Height at a world position, relative to the terrain's own position.
		public float SampleHeight(Vector3 worldPosition) {
			Collider c = GetComponent<Collider>();
			return c != null && c.enabled ? c.bounds.max.y - transform.position.y : 0f;
		}
	}
}
