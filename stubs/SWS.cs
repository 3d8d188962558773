// A small stand-in for SWS, the waypoint mover package (its own code is not here): the mover walks
// its object along the path's waypoints at its speed on scaled time, so a pause stops it. At the last
// waypoint it ends the walk as the game's path is set up to: the message Die(true) to its object.
using UnityEngine;

namespace SWS
{
	public class PathManager : MonoBehaviour
	{
		public Transform[] waypoints;
	}

	public class splineMove : MonoBehaviour
	{
		public PathManager pathContainer;
		public float speed;
		int next;
		bool stopped;

		void Start()
		{
			transform.position = pathContainer.waypoints[0].position;
			next = 1;
		}

		void Update()
		{
			if (stopped)
				return;
			float step = speed * Time.deltaTime;
			while (next < pathContainer.waypoints.Length)
			{
				Vector3 toNext = pathContainer.waypoints[next].position - transform.position;
				float distance = toNext.magnitude;
				if (distance > step)
				{
					transform.position = transform.position + toNext * (step / distance);
					return;
				}
				transform.position = pathContainer.waypoints[next].position;
				step -= distance;
				next++;
			}
			stopped = true;
			gameObject.SendMessage("Die", true);
		}

		public void ChangeSpeed(float value)
		{
			speed = value;
		}

		public void Stop()
		{
			stopped = true;
		}
	}
}
