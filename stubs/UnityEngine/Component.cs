// Plain stand-in for the Unity engine, written for this project's scripts: components and the
// behaviours that the engine calls each frame.
namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T> () where T : Component => gameObject.GetComponentInChildren<T>();
		public T GetComponentInParent<T> () where T : Component => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Calls the named method after the given seconds of scaled time.
		public void Invoke (string methodName, float time) {
			Engine.invokes.Add((Time.time + time, this, methodName));
		}
	}
}
