// Plain stand-in for the Unity engine, written for this project's scripts: an object of the scene,
// with its components. A new GameObject belongs to the scene being played.
using System.Collections.Generic;

namespace UnityEngine {
	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal readonly List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components)
				if (c is T found)
					return found;
			return null;
		}

		public T GetComponentInChildren<T> () where T : Component {
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				found ??= child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public T GetComponentInParent<T> () where T : Component {
			T found = GetComponent<T>();
			Transform parent = transform.parent;
			return found ?? (parent is null ? null : parent.gameObject.GetComponentInParent<T>());
		}

		/// <summary>
		/// Unity skips inactive objects; this stub has no such state.
		/// </summary>
		public static GameObject Find (string name) => Engine.objects.Find(o => !o.destroyed && o.name == name);

		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.Find(o => !o.destroyed && o.tag == tag);
	}
}
