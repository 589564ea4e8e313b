// Stand-in of the Unity engine for running the scripts here: UnityEngine.Object, with Unity's null
// semantics (a destroyed object equals null), Instantiate, Destroy and the object finders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {

	public class Object {
		static int lastId;
		int id = ++lastId;
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		/// <summary>
		/// Equals(null) is false here even for a destroyed object, whereas Unity's Equals treats a
		/// destroyed object as equal to null, as == does.
		/// </summary>
		public override bool Equals(object other) { return other is Object && this == (Object)other; }
		public override int GetHashCode() { return id; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		// Instantiate: a GameObject or a component's GameObject is cloned with its whole hierarchy;
		// any other object (a material, a texture...) is copied as it is.
		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Clone(original, position, rotation);
		}

		static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is GameObject ? (GameObject)original
				: original is Component ? ((Component)original).gameObject : null;
			if (source == null) {
				// The copy is shallow, so reference fields such as a Material's property
				// dictionaries stay shared and changing the copy changes the original too, unlike
				// Unity, whose instantiated asset is independent.
				Object copy = (Object)original.MemberwiseClone();
				copy.NewIdentity(original.name + "(Clone)");
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			var pairs = new List<Component[]>();
			GameObject root = CloneObject(source, null, map, made, pairs);
			root.name = source.name + "(Clone)";
			root.transform.position = position ?? source.transform.position;
			root.transform.rotation = rotation ?? source.transform.rotation;
			foreach (Component[] pair in pairs) CopyFields(pair[0], pair[1], map);
			foreach (GameObject go in made) {
				World.objects.Add(go);
				foreach (Component c in go.components)
					if (c is MonoBehaviour) World.behaviours.Add((MonoBehaviour)c);
			}
			if (root.activeInHierarchy) World.Activate(root);
			return (Object)map[original];
		}

		internal void NewIdentity(string newName) {
			id = ++lastId;
			objectName = newName;
			destroyed = false;
		}

		static GameObject CloneObject(GameObject source, Transform parent, Dictionary<object, object> map,
				List<GameObject> made, List<Component[]> pairs) {
			var go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfFlag = source.activeSelf;
			made.Add(go);
			map[source] = go;
			Transform st = source.transform, t = go.transform;
			map[st] = t;
			t.SetParentRaw(parent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component copy;
				if (c is MonoBehaviour) copy = (Component)Activator.CreateInstance(c.GetType(), true);
				else { copy = (Component)c.MemberwiseClone(); copy.NewIdentity(""); copy.awoken = false; }
				copy.owner = go;
				if (c is Behaviour) ((Behaviour)copy).enabledFlag = ((Behaviour)c).enabled;
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add(new Component[] { c, copy });
			}
			foreach (Transform child in st.children.ToArray()) CloneObject(child.gameObject, t, map, made, pairs);
			return go;
		}

		const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// MonoBehaviours get their serialised fields as Unity copies them; built-in components were
		// copied whole and get their own collections and engine helper objects. References into the original
		// hierarchy are remapped to the clone.
		static void CopyFields(Component original, Component c, Dictionary<object, object> map) {
			bool script = c is MonoBehaviour;
			for (Type type = c.GetType(); type != typeof(Component) && type != typeof(Behaviour)
					&& type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(InstanceFields)) {
					if (script) {
						if (!Serialised(f)) continue;
						f.SetValue(c, CopySerialised(f.GetValue(original), f.FieldType, map));
					} else f.SetValue(c, CopyWhole(f.GetValue(original), map));
				}
		}

		static bool Serialised(FieldInfo f) {
			if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			Type t = f.FieldType;
			if (t.IsArray) t = t.GetElementType();
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
			// Any struct passes here, with or without [Serializable], so such fields are carried
			// into the clone, where Unity leaves a struct without that attribute at its field
			// initialiser value.
			return t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string)
				|| typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine" || (t.IsClass && !t.IsAbstract && !t.IsGenericType
					&& t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly);
		}

		static object CopySerialised(object value, Type type, Dictionary<object, object> map) {
			// A null array, list or plain serialisable class stays null in the clone here, where
			// Unity's serialiser gives the clone an empty collection or a new instance.
			if (value == null) return null;
			if (value is Object) { object to; return map.TryGetValue(value, out to) ? to : value; }
			if (type.IsValueType || value is string) return value;
			if (type.IsArray) {
				var from = (Array)value;
				var to = Array.CreateInstance(type.GetElementType(), from.Length);
				for (int i = 0; i < from.Length; i++) to.SetValue(CopySerialised(from.GetValue(i), type.GetElementType(), map), i);
				return to;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				var to = (IList)Activator.CreateInstance(type);
				Type element = type.GetGenericArguments()[0];
				foreach (object item in (IList)value) to.Add(CopySerialised(item, element, map));
				return to;
			}
			// The copy keeps the value's runtime type, so a derived instance stays derived,
			// whereas Unity's serialiser builds a field of the declared type only.
			Type vt = value.GetType();
			if (vt.Namespace == "UnityEngine") return CopyWhole(value, map); // AnimationCurve and the like
			object copy = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(vt, true) : RuntimeHelpers.GetUninitializedObject(vt);
			for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(InstanceFields))
					if (Serialised(f)) f.SetValue(copy, CopySerialised(f.GetValue(value), f.FieldType, map));
			return copy;
		}

		static object CopyWhole(object value, Dictionary<object, object> map) {
			if (value == null) return null;
			object done;
			if (map.TryGetValue(value, out done)) return done;
			// Only arrays, lists, dictionaries and the engine's own helper objects are copied; assets
			// and anything else stay shared.
			Type type = value.GetType();
			if (value is Object || type.IsValueType || !(value is Array || value is IList || value is IDictionary || type.Namespace == "UnityEngine"))
				return value;
			if (value is Array) {
				var from = (Array)value;
				var to = (Array)from.Clone();
				map[value] = to;
				for (int i = 0; i < from.Length; i++) to.SetValue(CopyWhole(from.GetValue(i), map), i);
				return to;
			}
			bool collection = value is IDictionary || value is IList;
			object copy = collection ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			map[value] = copy;
			if (value is IDictionary) {
				foreach (DictionaryEntry e in (IDictionary)value) ((IDictionary)copy).Add(CopyWhole(e.Key, map), CopyWhole(e.Value, map));
				return copy;
			}
			if (value is IList) {
				foreach (object item in (IList)value) ((IList)copy).Add(CopyWhole(item, map));
				return copy;
			}
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(InstanceFields)) f.SetValue(copy, CopyWhole(f.GetValue(value), map));
			return copy;
		}

		// Destroy takes effect at the end of the frame (or after the delay).
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) {
			if (!IsNull(obj)) World.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.keptOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) {
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object {
			Object[] found = FindObjectsOfType(typeof(T));
			var result = new T[found.Length];
			Array.Copy(found, result, found.Length);
			return result;
		}
		// Active objects of the scene only: no prefabs, nothing inactive.
		public static Object[] FindObjectsOfType(Type type) {
			var result = new List<Object>();
			foreach (GameObject go in World.objects.ToArray()) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) result.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) result.Add(c);
			}
			return result.ToArray();
		}
	}

}
