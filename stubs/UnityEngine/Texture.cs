// Stand-in of the Unity engine for running the scripts here: Texture and Texture2D (a name and a size, no pixels).
namespace UnityEngine {
	public class Texture : Object {
		public int width = 64, height = 64;
		public Texture() { }
	}

	public class Texture2D : Texture {
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
}
