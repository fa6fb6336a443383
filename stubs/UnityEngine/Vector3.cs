// Plain stand-in for the Unity engine, written for this project's scripts: a point or direction in the world.
using System;

namespace UnityEngine {
	/// <summary>
	/// Any index other than 0 or 1 gives z in this stub, unlike Unity, which throws for an index
	/// outside 0 to 2; there is also no setter here.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;

		// Turns the direction of current toward target by at most maxRadiansDelta, and moves its length
		// toward target's by at most maxMagnitudeDelta.
		public static Vector3 RotateTowards (Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta) {
			float from = current.magnitude, to = target.magnitude;
			if (from < 1e-5f || to < 1e-5f)
				return current + (target - current).normalized * Math.Min(maxMagnitudeDelta, (target - current).magnitude);
			float length = from + Math.Clamp(to - from, -maxMagnitudeDelta, maxMagnitudeDelta);
			Vector3 a = current / from, b = target / to;
			float cos = Math.Clamp(Dot(a, b), -1f, 1f);
			if (MathF.Acos(cos) <= maxRadiansDelta)
				return b * length;
			Vector3 side = (b - a * cos).normalized;
			if (side.magnitude < 1e-5f)
				side = Cross(a, Math.Abs(a.y) < 0.99f ? up : forward).normalized;
			return (a * MathF.Cos(maxRadiansDelta) + side * MathF.Sin(maxRadiansDelta)) * length;
		}

		// A critically damped spring that reaches target in about smoothTime seconds of Time.deltaTime.
		public static Vector3 SmoothDamp (Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
			float dt = Time.deltaTime;
			float omega = 2f / Math.Max(0.0001f, smoothTime);
			float k = omega * dt;
			float decay = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
			Vector3 change = current - target;
			Vector3 temp = (currentVelocity + omega * change) * dt;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			Vector3 output = target + (change + temp) * decay;
			if (Dot(target - current, output - target) > 0) {
				output = target;
				currentVelocity = zero;
			}
			return output;
		}

		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}
}
