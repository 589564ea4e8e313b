// Stand-in of the Unity engine for running the scripts here: TextMesh (its text as plain state; what
// shows it is the MeshRenderer on its object).
namespace UnityEngine {
	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1f;
		public int fontSize;

		public TextMesh() { }
	}
}
