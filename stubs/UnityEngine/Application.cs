// Stand-in of the Unity engine for running the scripts here: Application. Levels are built by the
// builders the host registers; the platform is the editor, and the stand-in vouches for no copy.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class AsyncOperation {
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public static class Application {
		internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		static string pendingName;
		static int pendingIndex = -1, pendingFrame;
		static AsyncOperation pendingOperation;

		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get; private set; } = -1;
		public static bool isLoadingLevel { get { return pendingOperation != null; } }

		public static RuntimePlatform platform {
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT ? RuntimePlatform.WindowsEditor : RuntimePlatform.OSXEditor; }
		}
		public static bool isEditor { get { return true; } }
		public static bool genuineCheckAvailable { get { return true; } }
		public static bool genuine { get { return false; } }

		/// <summary>
		/// This stub only logs the URL, whereas Unity's OpenURL opens it in the system's browser or
		/// handler.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		// LoadLevel takes effect at the end of this frame, LoadLevelAsync at the end of the next one.
		public static void LoadLevel(string name) { Queue(name, -1, 0); }
		public static void LoadLevel(int index) { Queue(null, index, 0); }
		public static AsyncOperation LoadLevelAsync(string name) { return Queue(name, -1, 1); }
		public static AsyncOperation LoadLevelAsync(int index) { return Queue(null, index, 1); }

		static AsyncOperation Queue(string name, int index, int frames) {
			pendingName = name;
			pendingIndex = index;
			pendingFrame = Time.frameCount + frames + (Host.inFrame ? 0 : 1);
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		internal static void EndOfFrame() {
			if (pendingOperation == null || Time.frameCount < pendingFrame) return;
			string name = pendingName;
			int index = pendingIndex;
			AsyncOperation operation = pendingOperation;
			pendingOperation = null;
			// If no builder was registered for the name or index, the load still destroys the root
			// objects and counts as done; Unity logs an error for a level missing from the build
			// settings and loads nothing.
			if (name == null) name = index >= 0 && index < levels.Count ? levels[index].Key : index.ToString();
			else index = levels.FindIndex(l => l.Key == name);
			foreach (GameObject go in World.objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) World.DestroyNow(go);
			loadedLevelName = name;
			loadedLevel = index;
			if (index >= 0 && levels[index].Key == name) levels[index].Value();
			else Debug.Log("Level " + name + " has no builder: loaded empty");
			operation.isDone = true;
		}

		internal static void Reset() {
			levels.Clear();
			pendingOperation = null;
			loadedLevelName = "";
			loadedLevel = -1;
		}
	}

}
