// Plain stand-in for the Unity engine, written for this project's scripts: the base of every engine
// object. A destroyed object compares equal to null; Instantiate copies a GameObject with its children.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		static bool IsNull (Object o) => o is null || o.destroyed;

		public static bool operator == (Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => base.Equals(other);
		public override int GetHashCode () => base.GetHashCode();

		// Acts at the end of the frame.
		public static void Destroy (Object obj) {
			if (!IsNull(obj))
				Engine.destroyQueue.Add(obj);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copies = new List<Component>();
			GameObject copy = Copy(source, null, map, copies);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in copies)
				for (System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped))
							f.SetValue(c, mapped);
			Engine.Awake(copy);
			return (T)map[original];
		}

		static GameObject Copy (GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> copies) {
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				// MemberwiseClone leaves the copy sharing arrays and lists with the source, and
				// only fields that hold a single engine object are remapped below; Unity's
				// Instantiate copies serialized arrays and lists and remaps references inside
				// them.
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				if (copy is MonoBehaviour b)
					b.started = false;
				go.components.Add(copy);
				map[c] = copy;
				copies.Add(copy);
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, go.transform, map, copies);
			return go;
		}
	}
}
