// Stand-in of the Unity engine for running the scripts here: MonoBehaviour, the base of the game's
// scripts; the host calls their messages (Awake, Start, Update...) by name.
namespace UnityEngine {

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

}
