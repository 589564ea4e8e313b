// Stand-in of the Unity engine for running the scripts here: Light, plain state.
namespace UnityEngine {
	public class Light : Behaviour {
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;

		public Light() { }
	}
}
