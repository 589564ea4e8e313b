// Stand-in of the Unity engine for running the scripts here: Resources.Load gives the prefab the
// host registered under a path, else a blank placeholder prefab named after it (the art is missing).
using System.Collections.Generic;

namespace UnityEngine {

	public static class Resources {
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static Object Load(string path) {
			GameObject prefab;
			if (!prefabs.TryGetValue(path, out prefab) || prefab == null) {
				prefab = Host.Prefab(new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
				prefabs[path] = prefab;
			}
			return prefab;
		}
	}

}
