// Stand-in of the Unity engine for running the scripts here: LayerMask, with a fixed table of the
// project's layers (Unity's built-in ones, then the game's from 8).
namespace UnityEngine {

	public struct LayerMask {
		static readonly string[] names = {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Button", "Slider", "Enemy", "Destructable", "Player", "Terrain"
		};

		public static int NameToLayer(string layerName) {
			if (string.IsNullOrEmpty(layerName)) return -1;
			return System.Array.IndexOf(names, layerName);
		}
	}

}
