// Plain stand-in for the Unity engine, written for this project's scripts: colliders, trigger messages
// and ray casts. No bodies are simulated. A sphere or a character controller is a vertical segment with
// a radius; a box is axis-aligned.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class CharacterController : Collider {
		public float radius = 0.5f;
		public float height = 2;

		// Keeps the feet at or above the floor, y = 0.
		public void Move (Vector3 motion) {
			// Motion passes through every collider here, held only above y = 0, whereas Unity's
			// CharacterController.Move stops at colliders in the way.
			Vector3 p = transform.position + motion;
			p.y = Math.Max(p.y, height / 2);
			transform.position = p;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider.transform;
	}

	public static class Physics {
		internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// The nearest enabled collider on a layer in layerMask that the ray enters.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default;
			foreach (Collider c in Colliders()) {
				if ((layerMask & 1 << c.gameObject.layer) == 0)
					continue;
				float t = c is BoxCollider box ? HitBox(box, ray) : HitRound(c, ray);
				if (t >= 0 && t <= maxDistance && (hitInfo.collider is null || t < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * t, distance = t };
			}
			return hitInfo.collider is not null;
		}

		// OnTriggerEnter on the first frame two shapes overlap, OnTriggerStay after, OnTriggerExit when they part.
		internal static void SendTriggers () {
			List<Collider> all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j]))
						now.Add((all[i], all[j]));
			foreach (var pair in now)
				Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching)
				if (!now.Contains(pair) && !pair.Item1.destroyed && !pair.Item2.destroyed)
					Send(pair, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send ((Collider a, Collider b) pair, string message) {
			foreach (Component c in pair.a.gameObject.components.ToArray())
				if (c is MonoBehaviour m)
					Engine.Call(m, message, pair.b);
			foreach (Component c in pair.b.gameObject.components.ToArray())
				if (c is MonoBehaviour m)
					Engine.Call(m, message, pair.a);
		}

		static List<Collider> Colliders () => Engine.Components<Collider>().FindAll(c => c.enabled);

		static void Round (Collider c, out Vector3 bottom, out float top, out float radius) {
			var cc = c as CharacterController;
			radius = cc is null ? ((SphereCollider)c).radius : cc.radius;
			float half = cc is null ? 0 : Math.Max(0, cc.height / 2 - cc.radius);
			bottom = c.transform.position - new Vector3(0, half, 0);
			top = bottom.y + 2 * half;
		}

		static float Gap (float min1, float max1, float min2, float max2) => Math.Max(0, Math.Max(min1, min2) - Math.Min(max1, max2));

		static bool Overlap (Collider a, Collider b) {
			if (b is BoxCollider && !(a is BoxCollider))
				return Overlap(b, a);
			Vector3 pa = a.transform.position, pb = b.transform.position;
			if (a is BoxCollider box && b is BoxCollider other) {
				Vector3 h1 = box.size / 2, h2 = other.size / 2;
				return Math.Abs(pa.x - pb.x) <= h1.x + h2.x && Math.Abs(pa.y - pb.y) <= h1.y + h2.y && Math.Abs(pa.z - pb.z) <= h1.z + h2.z;
			}
			Round(b, out Vector3 bottom, out float top, out float rb);
			if (a is BoxCollider) {
				Vector3 half = ((BoxCollider)a).size / 2;
				float dx = Math.Max(0, Math.Abs(pb.x - pa.x) - half.x), dz = Math.Max(0, Math.Abs(pb.z - pa.z) - half.z);
				float dy = Gap(bottom.y, top, pa.y - half.y, pa.y + half.y);
				return dx * dx + dy * dy + dz * dz <= rb * rb;
			}
			Round(a, out Vector3 bottomA, out float topA, out float ra);
			float gx = pa.x - pb.x, gz = pa.z - pb.z, gy = Gap(bottomA.y, topA, bottom.y, top);
			return gx * gx + gy * gy + gz * gz <= (ra + rb) * (ra + rb);
		}

		// The slab method: how far along the ray it enters the box, or -1.
		static float HitBox (BoxCollider box, Ray ray) {
			// Because enter starts at 0, a ray that begins inside the box hits it at distance 0,
			// whereas Unity's Raycast does not report a collider the ray starts inside.
			float enter = 0, leave = float.PositiveInfinity;
			Vector3 c = box.transform.position;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i], lo = c[i] - box.size[i] / 2, hi = c[i] + box.size[i] / 2;
				if (Math.Abs(d) < 1e-7f) {
					if (o < lo || o > hi)
						return -1;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				enter = Math.Max(enter, Math.Min(t1, t2));
				leave = Math.Min(leave, Math.Max(t1, t2));
			}
			return enter <= leave ? enter : -1;
		}

		// The nearest of the two end spheres and the side of the segment, or -1.
		static float HitRound (Collider c, Ray ray) {
			Round(c, out Vector3 bottom, out float top, out float r);
			float best = Math.Min(HitSphere(bottom, r, ray), HitSphere(new Vector3(bottom.x, top, bottom.z), r, ray));
			float ox = ray.origin.x - bottom.x, oz = ray.origin.z - bottom.z, dx = ray.direction.x, dz = ray.direction.z;
			float a = dx * dx + dz * dz, b = ox * dx + oz * dz, disc = b * b - a * (ox * ox + oz * oz - r * r);
			if (a > 1e-7f && disc >= 0) {
				float t = (-b - MathF.Sqrt(disc)) / a, y = ray.origin.y + ray.direction.y * t;
				if (t >= 0 && y >= bottom.y && y <= top)
					best = Math.Min(best, t);
			}
			return float.IsPositiveInfinity(best) ? -1 : best;
		}

		static float HitSphere (Vector3 center, float r, Ray ray) {
			Vector3 oc = ray.origin - center;
			float b = Vector3.Dot(oc, ray.direction), disc = b * b - (Vector3.Dot(oc, oc) - r * r);
			float t = disc < 0 ? -1 : -b - MathF.Sqrt(disc);
			return t < 0 ? float.PositiveInfinity : t;
		}
	}
}
