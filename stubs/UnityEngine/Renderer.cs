// Stand-in of the Unity engine for running the scripts here: Renderer (state only, nothing is drawn).
// Its box is a unit cube through the transform; it is visible when that box is in the main camera's view.
using System;

namespace UnityEngine {
	public class Renderer : Component {
		bool on = true;
		Material[] shared = new Material[0];
		int instancedBy; // the id of the renderer whose own copies the materials are (a clone makes new ones)

		public bool enabled { get { return on; } set { on = value; } }

		public Renderer() { }

		public Material sharedMaterial {
			get { return shared.Length > 0 ? shared[0] : null; }
			set { if (shared.Length == 0) shared = new Material[1]; else shared = (Material[])shared.Clone(); shared[0] = value; instancedBy = 0; }
		}
		public Material[] sharedMaterials {
			get { return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); instancedBy = 0; }
		}
		// This renderer's own copies, made from the shared materials on first use (a default material when none is set).
		public Material material {
			get { return materials[0]; }
			set { sharedMaterial = value; instancedBy = GetInstanceID(); }
		}
		public Material[] materials {
			get {
				if (instancedBy != GetInstanceID()) {
					if (shared.Length == 0) shared = new[] { new Material((Shader)null) { name = "Default-Diffuse" } };
					Material[] own = new Material[shared.Length];
					for (int i = 0; i < shared.Length; i++)
						own[i] = shared[i] == null ? null : new Material(shared[i]) { name = shared[i].name + " (Instance)" };
					shared = own;
					instancedBy = GetInstanceID();
				}
				return (Material[])shared.Clone();
			}
			set { shared = (Material[])value.Clone(); instancedBy = GetInstanceID(); }
		}

		public virtual Bounds bounds { get { return Bounds.Around(transform, Vector3.zero, Vector3.one); } }

		public bool isVisible {
			get {
				Camera cam = Camera.main;
				return enabled && gameObject.activeInHierarchy && cam != null
					&& (cam.cullingMask & (1 << gameObject.layer)) != 0 && cam.Sees(bounds);
			}
		}
	}

	public class MeshRenderer : Renderer {
		public MeshRenderer() { }
	}

	public class SkinnedMeshRenderer : Renderer {
		public SkinnedMeshRenderer() { }
	}
}
