// Stand-in of the Unity engine for running the scripts here: Screen, sized by the host (480x320).
namespace UnityEngine {

	public static class Screen {
		public static int width { get; internal set; } = 480;
		public static int height { get; internal set; } = 320;
	}

}
