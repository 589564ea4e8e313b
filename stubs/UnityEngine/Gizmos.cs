// Stand-in of the Unity engine for running the scripts here: Gizmos, editor drawing; nothing is drawn.
namespace UnityEngine {
	public static class Gizmos {
		public static Color color = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
