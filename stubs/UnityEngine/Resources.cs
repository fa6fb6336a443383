// Plain stand-in for the Unity engine, written for this project's scripts: assets. The host registers
// each asset under its path; Load finds it there or gives null.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register (string path, Object asset) {
			if (asset is GameObject go)
				Engine.Asset(go);
			assets[path] = asset;
		}

		public static Object Load (string path) => assets.TryGetValue(path, out Object asset) ? asset : null;
	}

	public class Texture : Object { }

	public class Texture2D : Texture {
		public Texture2D (int width, int height) { }
	}

	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class Material : Object {
		public Color color = Color.white;

		public Material (Material source) {
			name = source.name;
			color = source.color;
		}

		internal Material () { }

		public void SetColor (string name, Color value) {
			if (name == "_Color")
				color = value;
		}
	}
}
