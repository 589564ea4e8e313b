// Stand-in of the Unity engine for running the scripts here: Projector, plain state (its material).
namespace UnityEngine {
	public class Projector : Behaviour {
		public Material material;

		public Projector() { }
	}
}
