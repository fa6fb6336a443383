// Plain stand-in for the Unity engine, written for this project's scripts: time, input, the screen
// and the other engine-wide services. Frames are 1/60 s long.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		// Global: it outlives a scene load.
		public static float timeScale = 1;
		public static float deltaTime => timeScale / 60f;
		public static float time { get; private set; }
		internal static float realtime;
		public static int frameCount { get; private set; }

		internal static void Reset () {
			timeScale = 1;
			time = 0;
			realtime = 0;
		}

		internal static void Advance () {
			frameCount++;
			time += deltaTime;
			realtime += 1 / 60f;
		}
	}

	public enum KeyCode { None, A, C, D, E, S, W, Escape, LeftShift, LeftControl }

	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		static bool clicked;

		// The origin is at the bottom left of the screen.
		public static Vector3 mousePosition { get; private set; }

		// A click presses and releases the left button in this frame at that pixel.
		internal static void NextFrame (ICollection<KeyCode> keys, Vector3? click) {
			before = held;
			held = new HashSet<KeyCode>(keys);
			clicked = click.HasValue;
			if (clicked)
				mousePosition = click.Value;
		}

		public static bool GetKey (KeyCode key) => held.Contains(key);
		public static bool GetKeyDown (KeyCode key) => held.Contains(key) && !before.Contains(key);
		public static bool GetMouseButtonDown (int button) => button == 0 && clicked;
		public static bool GetMouseButtonUp (int button) => button == 0 && clicked;

		public static float GetAxis (string axisName) {
			if (axisName == "Horizontal")
				return (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
			if (axisName == "Vertical")
				return (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0);
			return 0;
		}
	}

	public static class Screen {
		public static int width => 1920;
		public static int height => 1080;
	}

	public static class Random {
		static System.Random generator = new System.Random(0);

		public static void InitState (int seed) => generator = new System.Random(seed);

		// The upper bound is excluded.
		public static int Range (int minInclusive, int maxExclusive) => minInclusive < maxExclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
	}

	public static class Application {
		public static event Action quitting;

		public static void Quit () => quitting?.Invoke();
	}

	// Nothing is drawn.
	public static class Debug {
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine (Vector3 start, Vector3 end) { }
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;

		public static float Abs (float f) => Math.Abs(f);
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color(1, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int (LayerMask mask) => mask.value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}
}
