// Stand-in of the Unity engine for running the scripts here: Camera, a plain projection from its
// transform (looking along its forward). Viewport (0,0) is bottom-left, (1,1) top-right; screen
// points are pixels of its part of the screen, (0,0) bottom-left; z is the distance along forward.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float near { get { return nearClipPlane; } set { nearClipPlane = value; } } // the old name
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		float fixedAspect = -1f;

		public Camera() { }

		// Screen.width / Screen.height over the camera's part of the screen, unless set.
		public float aspect {
			get { return fixedAspect > 0f ? fixedAspect : pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; }
			set { fixedAspect = value; }
		}
		public Rect pixelRect {
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public float pixelWidth { get { return rect.width * Screen.width; } }
		public float pixelHeight { get { return rect.height * Screen.height; } }

		// The first enabled camera of an active object tagged MainCamera.
		public static Camera main {
			get {
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera))) {
					Camera c = (Camera)o;
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		// The enabled cameras of active objects.
		public static Camera[] allCameras {
			get {
				List<Camera> list = new List<Camera>();
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
					if (((Camera)o).enabled) list.Add((Camera)o);
				return list.ToArray();
			}
		}

		// Half the view's height at distance z.
		float HalfHeight(float z) { return orthographic ? orthographicSize : MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z; }

		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(local.z);
			if (h == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + local.x / (2f * h * aspect), 0.5f + local.y / (2f * h), local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) {
			float h = HalfHeight(v.z);
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Vector3 ViewportToScreenPoint(Vector3 v) {
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) {
			Rect r = pixelRect;
			return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
		}

		// From the near plane, away from the camera (along forward when orthographic).
		public Ray ViewportPointToRay(Vector3 v) {
			Vector3 origin = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : origin - transform.position;
			return new Ray(origin, dir);
		}
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }

		// Whether a world box is (partly) inside this camera's view.
		internal bool Sees(Bounds b) {
			Vector3 lo = b.min, hi = b.max;
			float minX = float.MaxValue, maxX = float.MinValue, minY = float.MaxValue, maxY = float.MinValue;
			bool front = false;
			for (int i = 0; i < 8; i++) {
				Vector3 v = WorldToViewportPoint(new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z));
				if (v.z < nearClipPlane || v.z > farClipPlane) continue;
				front = true;
				minX = Math.Min(minX, v.x); maxX = Math.Max(maxX, v.x);
				minY = Math.Min(minY, v.y); maxY = Math.Max(maxY, v.y);
			}
			if (!front) return b.Contains(transform.position);
			return maxX >= 0f && minX <= 1f && maxY >= 0f && minY <= 1f;
		}
	}
}
