// Stand-in for SWS.splineMove, the waypoint mover of an asset package that no registry serves: only what the scripts use.
// While enabled, it walks its object from waypoint to waypoint at the scene's speed, and stops at the last.
using UnityEngine;

namespace SWS {

	public class splineMove : MonoBehaviour {

		public Vector3[] waypoints;
		public float speed;
		int next;

		void Update () {
			if (next >= waypoints.Length)
				return;
			Vector3 way = waypoints[next] - transform.position;
			float step = speed * Time.deltaTime;
			if (way.magnitude <= step)
				transform.position = waypoints[next++];
			else
				transform.position = transform.position + way * (step / way.magnitude);
		}
	}
}
