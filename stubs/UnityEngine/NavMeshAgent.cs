// Plain stand-in for the Unity engine, written for this project's scripts: a navigation agent with no
// navmesh. Each frame it walks straight across the floor toward its destination, keeping its height.
namespace UnityEngine.AI {
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public float stoppingDistance;
		public Vector3 destination;

		// No nearer than stoppingDistance; the last step lands exactly there.
		internal void Step () {
			Vector3 p = transform.position;
			Vector3 way = new Vector3(destination.x - p.x, 0, destination.z - p.z);
			float left = way.magnitude - stoppingDistance;
			if (left <= 0)
				return;
			Vector3 dir = way / way.magnitude;
			float step = speed * Time.deltaTime;
			transform.position = left <= step ? new Vector3(destination.x, p.y, destination.z) - dir * stoppingDistance : p + dir * step;
		}
	}
}
