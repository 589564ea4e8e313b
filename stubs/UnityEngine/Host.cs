// Stand-in of the Unity engine for running the scripts here: Host, the one API Unity lacks. It plays
// the engine's part: it steps frames, sets the input of the next frame, says how each level is
// built, registers prefabs and keeps the log.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Host {
		internal static readonly List<string> log = new List<string>();
		internal static bool inFrame;

		// The file PlayerPrefs.Save() writes and a start reads; null keeps them in memory only.
		public static string PlayerPrefsFile = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS_FILE");

		public static List<string> Log { get { return log; } }

		// A new world: every object gone, no prefabs, levels, input or log; time from zero;
		// PlayerPrefs read again from the file (or emptied).
		public static void Reset() {
			World.Clear();
			foreach (GameObject prefab in Resources.prefabs.Values) if ((object)prefab != null) prefab.destroyed = true;
			Resources.prefabs.Clear();
			Application.Reset();
			Input.Reset();
			Time.Reset();
			Physics.Reset();
			log.Clear();
			GUI.matrix = Matrix4x4.identity;
			SetScreenSize(480, 320);
			PlayerPrefs.Load();
		}

		// Levels are built by code, since scenes are not written; the build index is the order here.
		public static void RegisterLevel(string name, Action build) {
			Application.levels.Add(new KeyValuePair<string, Action>(name, build));
		}
		public static void RegisterPrefab(string path, GameObject prefab) { Resources.prefabs[path] = Prefab(prefab); }

		// A prefab is out of the scene: no messages, not found by the finders; Instantiate makes live
		// copies. It is made active (without messages) so that its copies are, as in Unity.
		public static T Prefab<T>(T obj) where T : Object {
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			var tree = new List<GameObject>();
			Collect(go, tree);
			foreach (GameObject g in tree) {
				g.isPrefab = true;
				World.objects.Remove(g);
				foreach (Component c in g.components) if (c is MonoBehaviour) World.behaviours.Remove((MonoBehaviour)c);
			}
			go.transform.SetParentRaw(null);
			go.activeSelfFlag = true;
			return obj;
		}
		static void Collect(GameObject go, List<GameObject> list) {
			list.Add(go);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
		}

		// One frame: time, input, Start, FixedUpdate and physics, Update, LateUpdate, OnGUI, then the
		// destroys and a pending level load; the frame's touches end with it.
		public static void Step(float deltaTime = 1f / 30f) {
			Time.Advance(deltaTime);
			Input.BeginFrame();
			inFrame = true;
			try {
				World.Frame();
				Application.EndOfFrame();
			} finally {
				inFrame = false;
				Input.EndFrame();
			}
		}
		public static void Run(float seconds, float deltaTime = 1f / 30f) {
			for (float t = 0f; t < seconds - deltaTime * 0.001f; t += deltaTime) Step(deltaTime);
		}

		// Input of the next frame
		public static Touch MakeTouch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase) {
			var touch = new Touch();
			touch.m_FingerId = fingerId;
			touch.m_Position = position;
			touch.m_PositionDelta = deltaPosition;
			touch.m_Phase = phase;
			touch.m_TapCount = 1;
			return touch;
		}
		public static void SetTouches(params Touch[] touches) {
			Input.nextTouches.Clear();
			Input.nextTouches.AddRange(touches);
		}
		public static void SetMouse(Vector3 position, bool buttonDown) {
			Input.mouse = position;
			Input.mouseDown = buttonDown;
		}
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void SetButton(string name, bool down) { if (down) Input.buttons.Add(name); else Input.buttons.Remove(name); }
		public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
		// Two frames: a touch begins at that point, then ends there.
		public static void Tap(Vector2 screenPosition) {
			SetTouches(MakeTouch(0, screenPosition, Vector2.zero, TouchPhase.Began));
			Step();
			SetTouches(MakeTouch(0, screenPosition, Vector2.zero, TouchPhase.Ended));
			Step();
		}
		public static void SetScreenSize(int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}
	}

}
