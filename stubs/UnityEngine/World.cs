// Stand-in of the Unity engine for running the scripts here: the scene the host keeps (live objects
// and scripts), the script lifecycle (Awake, OnEnable, Start, Update...), message dispatch by name
// and the destruction of objects at the end of a frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	internal static class World {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();

		// Everything gone without messages (Host.Reset).
		internal static void Clear() {
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
		}

		// Lifecycle: Awake once, then OnEnable, for what has just become active.
		internal static void Activate(GameObject go) {
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Activate(c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Activate(child.gameObject);
		}
		internal static void Activate(Component c) {
			if (c.destroyed || !c.gameObject.activeInHierarchy) return;
			var script = c as MonoBehaviour;
			if (script == null) {
				if (!c.awoken) { c.awoken = true; c.Awaken(); }
				return;
			}
			if (!script.awoken) { script.awoken = true; Call(script, "Awake"); }
			if (script.isActiveAndEnabled && !script.destroyed) Call(script, "OnEnable");
		}
		// OnDisable for the scripts of an object (and its active children) that has just left the scene.
		internal static void Deactivate(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				var script = c as MonoBehaviour;
				if (script != null && script.awoken && script.enabled && !script.destroyed) Call(script, "OnDisable");
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		// One frame of the scripts, in Unity's order.
		internal static void Frame() {
			MonoBehaviour[] live = behaviours.ToArray();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.awoken && !b.destroyed && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
			// Here FixedUpdate and one physics step of Time.fixedDeltaTime run exactly once per
			// frame. Unity runs them zero or more times per frame, as many as fit in the elapsed
			// time.
			Phase(live, "FixedUpdate");
			Physics.Step(Time.fixedDeltaTime);
			Phase(live, "Update");
			Phase(live, "LateUpdate");
			// OnGUI is called once per frame here, after LateUpdate and with GUI.matrix reset to
			// identity. Unity calls it at least twice per frame (a layout and a repaint event) and
			// again for each input event.
			foreach (MonoBehaviour b in live)
				if (b.started && !b.destroyed && b.isActiveAndEnabled && Find(b.GetType(), "OnGUI", false) != null) {
					GUI.matrix = Matrix4x4.identity;
					Call(b, "OnGUI");
				}
			DestroyDue();
		}
		static void Phase(MonoBehaviour[] live, string message) {
			foreach (MonoBehaviour b in live)
				if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, message);
		}

		// Destroy
		internal static void DestroyDue() {
			for (;;) {
				int i = destroyQueue.FindIndex(e => e.Value <= Time.time);
				if (i < 0) return;
				Object obj = destroyQueue[i].Key;
				destroyQueue.RemoveAt(i);
				DestroyNow(obj);
			}
		}
		internal static void DestroyNow(Object obj) {
			if ((object)obj == null || obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null) {
				if (go.activeInHierarchy) Deactivate(go);
				var tree = new List<GameObject>();
				Tree(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray()) {
						var script = c as MonoBehaviour;
						if (script != null && script.awoken && !script.destroyed) Call(script, "OnDestroy");
					}
				go.transform.SetParentRaw(null);
				foreach (GameObject g in tree) {
					objects.Remove(g);
					foreach (Component c in g.components) if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
				}
				foreach (GameObject g in tree) {
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
				}
				return;
			}
			var component = obj as Component;
			if (component is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			if (component != null && component.gameObject != null) {
				var script = component as MonoBehaviour;
				if (script != null && script.awoken) {
					if (script.isActiveAndEnabled) Call(script, "OnDisable");
					Call(script, "OnDestroy");
				}
				component.gameObject.components.Remove(component);
				if (script != null) behaviours.Remove(script);
			}
			obj.destroyed = true;
		}
		static void Tree(GameObject go, List<GameObject> list) {
			list.Add(go);
			foreach (Transform child in go.transform.children) Tree(child.gameObject, list);
		}

		// Messages: a method of that name on the script's class or its bases, any visibility, with no
		// parameter or one.
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Find(Type type, string name, bool withValue) {
			string key = type.FullName + ":" + name + ":" + withValue;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && none == null) none = m;
					if (n == 1 && one == null) one = m;
				}
			found = withValue ? one ?? none : none ?? one;
			methods[key] = found;
			return found;
		}

		internal static void Call(MonoBehaviour script, string name) {
			MethodInfo m = Find(script.GetType(), name, false);
			if (m != null) Invoke(script, m, null);
		}

		static void Invoke(MonoBehaviour script, MethodInfo m, object value) {
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try {
				m.Invoke(script, args);
			} catch (TargetInvocationException e) {
				Exception inner = e.InnerException ?? e;
				Debug.LogError(inner.GetType().FullName + ": " + inner.Message + "\n" + inner.StackTrace);
			}
		}

		internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options) {
			bool received = false;
			foreach (GameObject go in targets) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) {
					var script = c as MonoBehaviour;
					if (script == null || script.destroyed) continue;
					MethodInfo m = Find(script.GetType(), name, value != null);
					if (m == null) continue;
					if (value != null && m.GetParameters().Length == 1 && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) continue;
					received = true;
					Invoke(script, m, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// Helpers for the finders.
		internal static T[] Cast<T>(Component[] found) {
			var result = new T[found.Length];
			for (int i = 0; i < found.Length; i++) result[i] = (T)(object)found[i];
			return result;
		}
		internal static bool PathMatches(GameObject go, string path) {
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			Transform t = go.transform;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != parts[i]) return false;
			return !rooted || t == null;
		}
	}

}
