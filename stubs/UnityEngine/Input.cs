// Stand-in of the Unity engine for running the scripts here: Input, giving the touches, mouse,
// axes, buttons and keys the host set for the frame.
using System.Collections.Generic;

namespace UnityEngine {

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch {
		internal int m_FingerId, m_TapCount;
		internal Vector2 m_Position, m_PositionDelta;
		internal float m_TimeDelta;
		internal TouchPhase m_Phase;

		public int fingerId { get { return m_FingerId; } }
		public Vector2 position { get { return m_Position; } }
		public Vector2 deltaPosition { get { return m_PositionDelta; } }
		public float deltaTime { get { return m_TimeDelta; } }
		public int tapCount { get { return m_TapCount; } }
		public TouchPhase phase { get { return m_Phase; } }
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51,
		A = 97, D = 100, S = 115, W = 119,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323, Mouse1 = 324,
		JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333,
		JoystickButton4 = 334, JoystickButton5 = 335, JoystickButton6 = 336, JoystickButton7 = 337,
		JoystickButton8 = 338, JoystickButton9 = 339, JoystickButton10 = 340, JoystickButton11 = 341
	}

	public static class Input {
		// What the host set for the next frame, and what the current and the previous frame hold.
		internal static List<Touch> nextTouches = new List<Touch>();
		static Touch[] frameTouches = new Touch[0];
		internal static Vector3 mouse;
		internal static bool mouseDown, mouseWasDown, mouseDownNow;
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		static HashSet<string> buttonsBefore = new HashSet<string>(), buttonsNow = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>();

		internal static void BeginFrame() {
			frameTouches = nextTouches.ToArray();
			for (int i = 0; i < frameTouches.Length; i++) frameTouches[i].m_TimeDelta = Time.deltaTime;
			nextTouches.Clear();
			mouseWasDown = mouseDownNow;
			mouseDownNow = mouseDown;
			buttonsBefore = buttonsNow;
			buttonsNow = new HashSet<string>(buttons);
			keysBefore = keysNow;
			keysNow = new HashSet<KeyCode>(keys);
		}
		internal static void EndFrame() { frameTouches = new Touch[0]; }
		internal static void Reset() {
			nextTouches.Clear();
			frameTouches = new Touch[0];
			mouse = Vector3.zero;
			mouseDown = mouseWasDown = mouseDownNow = false;
			axes.Clear();
			buttons.Clear(); buttonsBefore.Clear(); buttonsNow.Clear();
			keys.Clear(); keysBefore.Clear(); keysNow.Clear();
		}

		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch GetTouch(int index) { return frameTouches[index]; }

		public static Vector3 mousePosition { get { return mouse; } }
		// The host has one mouse button, the left one (0).
		public static bool GetMouseButton(int button) { return button == 0 && mouseDownNow; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDownNow && !mouseWasDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseDownNow && mouseWasDown; }

		/// <summary>
		/// An axis the host never set reads 0 here, while Unity throws for an axis not set up in
		/// the Input Manager; no smoothing is applied either, so GetAxisRaw gives the same value.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

		/// <summary>
		/// A button name the host never set reads as up here, while Unity throws for a button not
		/// set up in the Input Manager.
		/// </summary>
		public static bool GetButton(string buttonName) { return buttonsNow.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return buttonsNow.Contains(buttonName) && !buttonsBefore.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return !buttonsNow.Contains(buttonName) && buttonsBefore.Contains(buttonName); }

		public static bool GetKey(KeyCode key) { return keysNow.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key) && !keysBefore.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keysNow.Contains(key) && keysBefore.Contains(key); }
	}

}
