// Stand-in of the Unity engine for running the scripts here: the immediate GUI. Nothing is drawn;
// a Button reports the host's press of this frame (a touch that began or a mouse press) inside it.
namespace UnityEngine {

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static bool Button(Rect position, string text) { return Pressed(position); }
		public static bool Button(Rect position, Texture image) { return Pressed(position); }
		public static void Box(Rect position, string text) { }
		public static void Label(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { return value; }

		// Screen points have y up, GUI points y down, and the GUI is drawn through GUI.matrix.
		static bool Pressed(Rect position) {
			foreach (Touch touch in Input.touches)
				if (touch.phase == TouchPhase.Began && Inside(position, touch.position)) return true;
			return Input.GetMouseButtonDown(0) && Inside(position, Input.mousePosition);
		}
		static bool Inside(Rect position, Vector3 screen) {
			Vector3 gui = matrix.inverse.MultiplyPoint3x4(new Vector3(screen.x, Screen.height - screen.y, 0f));
			return position.Contains(new Vector2(gui.x, gui.y));
		}
	}

}
