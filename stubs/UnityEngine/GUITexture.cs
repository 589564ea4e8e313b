// Stand-in of the Unity engine for running the scripts here: GUITexture, plain state (a grey 0.5 tint shows the texture as it is).
namespace UnityEngine {
	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public GUITexture() { }
	}
}
