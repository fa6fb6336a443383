// Plain stand-in for the Unity engine, written for this project's scripts: the player loop. The host
// registers its scenes, boots one and runs frames with the input held in each.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static int sceneIndex { get; private set; }
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<(float due, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		internal static int pendingScene = -1;
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void RegisterScene (int buildIndex, Action build) => scenes[buildIndex] = build;

		// Takes a prefab out of the scene: it never updates and Find doesn't see it.
		public static GameObject Asset (GameObject go) {
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Asset(child.gameObject);
			return go;
		}

		// Starts afresh with the given scene, as the player does at launch.
		public static void Boot (int buildIndex) {
			destroyQueue.Clear();
			invokes.Clear();
			Time.Reset();
			// Seeds Random with 0 so that every run repeats, unlike the Unity player, which starts
			// from a different seed at each launch.
			Input.NextFrame(new KeyCode[0], null);
			Random.InitState(0);
			GUI.drawn.Clear();
			Physics.touching.Clear();
			Load(buildIndex);
		}

		public static void RunFrame (ICollection<KeyCode> held, Vector3? click) {
			Input.NextFrame(held, click);
			Time.Advance();
			List<MonoBehaviour> live = Components<MonoBehaviour>();
			foreach (MonoBehaviour b in live)
				if (b.enabled && !b.started) {
					b.started = true;
					Call(b, "Start");
				}
			Each(live, "Update");
			foreach (var invoke in invokes.ToArray())
				if (invoke.due <= Time.time) {
					invokes.Remove(invoke);
					if (!invoke.target.destroyed)
						Call(invoke.target, invoke.method);
				}
			foreach (NavMeshAgent agent in Components<NavMeshAgent>())
				if (agent.enabled)
					agent.Step();
			Each(live, "LateUpdate");
			// Here trigger messages come after LateUpdate, while Unity sends them during its
			// physics step, before Update.
			Physics.SendTriggers();
			GUI.drawn.Clear();
			Each(live, "OnGUI");
			foreach (Object o in destroyQueue.ToArray())
				Remove(o);
			destroyQueue.Clear();
			if (pendingScene >= 0)
				Load(pendingScene);
		}

		// The components of type T on the scene's objects, in order.
		internal static List<T> Components<T> () where T : Component {
			var list = new List<T>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is T found)
						list.Add(found);
			return list;
		}

		static void Each (List<MonoBehaviour> behaviours, string method) {
			foreach (MonoBehaviour b in behaviours)
				if (b.enabled && b.started && !b.destroyed)
					Call(b, method);
		}

		internal static void Call (MonoBehaviour b, string method, params object[] args) {
			Type type = b.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo m))
				methods[(type, method)] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine($"{e.InnerException.GetType().Name} in {type.Name}.{method}: {e.InnerException.Message}");
			}
		}

		internal static void Awake (GameObject go) {
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b)
					Call(b, "Awake");
			foreach (Transform child in go.transform.children.ToArray())
				Awake(child.gameObject);
		}

		static void Remove (Object o) {
			if (o.destroyed)
				return;
			o.destroyed = true;
			if (o is Component c) {
				c.gameObject.components.Remove(c);
				return;
			}
			var go = (GameObject)o;
			go.transform.parent?.children.Remove(go.transform);
			foreach (Component part in go.components)
				part.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray())
				Remove(child.gameObject);
			objects.Remove(go);
		}

		static void Load (int buildIndex) {
			pendingScene = -1;
			foreach (GameObject go in objects.ToArray())
				Remove(go);
			sceneIndex = buildIndex;
			scenes[buildIndex]();
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent is null)
					Awake(go);
		}
	}
}
