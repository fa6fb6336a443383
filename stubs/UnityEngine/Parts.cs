// Plain stand-in for the Unity engine, written for this project's scripts: lights, renderers, sound,
// animation and the camera. Nothing is rendered or heard; each keeps the state that a player would see.
using System.Collections.Generic;

namespace UnityEngine {
	public class Light : Behaviour {
		public float spotAngle = 30;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		bool ownMaterial;

		// This renderer's own copy of its material.
		public Material material {
			get {
				if (!ownMaterial) {
					sharedMaterial = new Material(sharedMaterial);
					ownMaterial = true;
				}
				return sharedMaterial;
			}
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		float playedAt = -1;

		// Sound runs on real time, not scaled time.
		public void Play () => playedAt = Time.realtime;
		public void Stop () => playedAt = -1;

		public bool isPlaying => playedAt >= 0 && (loop || clip != null && Time.realtime - playedAt < clip.length);
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool (string name, bool value) => bools[name] = value;
		public bool GetBool (string name) => bools.TryGetValue(name, out bool value) && value;
	}

	// Orthographic and looking straight down: x is right and z is up the screen.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main => Engine.Components<Camera>().Find(c => c.gameObject.tag == "MainCamera" && c.enabled);

		public Ray ScreenPointToRay (Vector3 pos) {
			float unit = orthographicSize / (Screen.height / 2f);
			Vector3 p = transform.position;
			return new Ray(new Vector3(p.x + (pos.x - Screen.width / 2f) * unit, p.y, p.z + (pos.y - Screen.height / 2f) * unit), Vector3.down);
		}
	}
}
