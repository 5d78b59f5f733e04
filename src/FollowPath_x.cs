using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Moves this object along the positions of PathFolder's children, advancing to the next point when
/// close to the current target, and draws the path and a trail of recent positions as debug lines.
/// </summary>
[System.Serializable]
[ExecuteInEditMode()]
public class FollowPath_x : MonoBehaviour
{
	public GameObject PathFolder;
	[Range(1.0f, 8.0f)]
	public float speed = 3.00f;
	public bool closedLoop;
	public bool usePingpong;
	public bool showPaths = true;
	[Range(10, 100)]
	public int SlerpSegments = 20;
	public bool useSlerp;
	[Range(0.01f, 0.4f)]
	public float slerpPoint = 0.1f;
	public float steeringSharpness = 50.00f;
	private float steer;
	private int numpoints;
	private int curindex;
	private int once;

	/// <summary>
	/// Recent positions of this object, sampled on a timer and capped at SlerpSegments entries;
	/// drawn in magenta while useSlerp is on.
	/// </summary>
	private Array purpleArray = new Array();



	/// <summary>
	/// Seconds left until the next trail sample is taken.
	/// </summary>
	private float ppoint = 1.00f;

	private int ptimes;
	/// <summary>
	/// Child positions of PathFolder in hierarchy order, with PathFolder's own transform left out.
	/// </summary>
	private Array waypoints = new Array();



	private Vector3 target;
	private Vector3 dir;
	private float disttotarget;
	private float distofline;
	private float distnormal;
	private Quaternion rot;
	private float turnam;

	public virtual void Update()
	{
		if (!Application.isPlaying)
		{
			// In edit mode the list is rebuilt every frame, so moving child objects updates the
			// drawn path at once.
			RebuildWaypointList();
			DrawWaypoints();
		}
		else
		{
			if(showPaths)
				DrawWaypoints();
			if (once == 0)
			{
				RebuildWaypointList();
			}
			MoveForward();
			turnam = 0.01f;
			if (useSlerp)
			{
				turnam = slerpPoint;
			}
			// distnormal is the fraction of the current segment still left to travel. With a
			// 10-unit segment and slerp at 0.1, the object advances once it is within 1 unit;
			// without slerp it advances within 0.1 unit.
			if (!(distnormal >= turnam))
			{
				NextWayPoint();
			}
		}
	}

	public virtual void MoveForward()
	{
		FindDistance();
		dir = (target - transform.position);
		if (useSlerp)
		{
			Quaternion rot = Quaternion.LookRotation(dir);
			// Turns by speed*deltaTime of the remaining angle each frame (3*0.016 = 0.048), so
			// corners are rounded rather than hit exactly.
			transform.rotation = Quaternion.Slerp(transform.rotation, rot, (speed * Time.deltaTime));
		}
		else
		{
			transform.LookAt(target);
		}
		transform.Translate(new Vector3(0, 0, (speed * Time.deltaTime)));
	}

	public virtual void NavigateTowardsWaypoint()
	{
		Vector3 relativeWaypointPosition = transform.InverseTransformPoint(new Vector3(((Vector3)waypoints[curindex]).x, transform.position.y, ((Vector3)waypoints[curindex]).z));
		// Horizontal sideways share of the direction to the waypoint, from -1 to 1; the waypoint's
		// height is replaced with this object's own.
		steer = (relativeWaypointPosition.x / relativeWaypointPosition.magnitude);
		print("steer= " + steer);
		transform.Rotate((Vector3.up * steer * steeringSharpness * Time.deltaTime));
		transform.Translate(new Vector3(0, 0, (speed * Time.deltaTime)));
		if (!(relativeWaypointPosition.magnitude >= 4))
		{
			NextWayPoint();
		}
	}

	public virtual void NextWayPoint()
	{
		if ((curindex + 1) < numpoints)
		{
			curindex++;
		}
		else
		{
			curindex = 0;
		}
		// Ping-pong reverses the list in place on wrap. With 5 points, halflength 2 swaps 0↔4 and
		// 1↔3, and the middle stays, so the new first target is the old last point.
		if (usePingpong && curindex == 0)
		{

			int length = numpoints-1;


			int halflength = (numpoints / 2);


			for (int i = 0; i < halflength; i++)
			{
				object tempObj = waypoints[i];
				waypoints[i] = waypoints[length - i];
				waypoints[length - i] = tempObj;
			}
			curindex = 0;
			target = (Vector3)waypoints[curindex];
		}


		else if (!closedLoop && curindex == 0)
		{
			curindex = 1;
			target = (Vector3)waypoints[1];
			transform.position = (Vector3)waypoints[0];

			transform.LookAt(target);
		}


		else
		{
			target = (Vector3)waypoints[curindex];
		}
	}

	public virtual void FindDistance()
	{
		int previndex = curindex;
		if (previndex > 0)
		{
			previndex--;
		}
		else
		{
			// At index 0 the segment is measured from the last point.
			previndex = (numpoints - 1);
		}
		distofline = Vector3.Distance(target, (Vector3)waypoints[previndex]);
		disttotarget = Vector3.Distance(target, transform.position);
		distnormal = (disttotarget / distofline);

	}

	public virtual void RebuildWaypointList()
	{
		// The result includes PathFolder's own Transform first, which is why copying starts at
		// index 1.
		Component[] gameObjects = PathFolder.GetComponentsInChildren(typeof(Transform));
		for (int i = 1; i < gameObjects.Length; i++)
		{
			waypoints[i - 1] = ((Transform)gameObjects[i]).position;
		}
		numpoints = (gameObjects.Length - 1);
		once = 1;
		target = (Vector3)waypoints[curindex];
	}

	public virtual void DrawWaypoints()
	{
		int counter = 0;
		for (; counter < numpoints; counter++)
		{
			if ((counter < (numpoints - 1)))
			{
				if (Physics.Linecast((Vector3)waypoints[counter], (Vector3)waypoints[(counter + 1)]))
				{
					Debug.DrawLine((Vector3)waypoints[counter], (Vector3)waypoints[(counter + 1)], Color.red);
				}
				else
				{
					Debug.DrawLine((Vector3)waypoints[counter], (Vector3)waypoints[(counter + 1)], Color.green);
				}
			}
			else
			{
				if (closedLoop)
				{
					if (Physics.Linecast((Vector3)waypoints[counter], (Vector3)waypoints[0]))
					{
						Debug.DrawLine((Vector3)waypoints[counter], (Vector3)waypoints[0], Color.red);
					}
					else
					{
						Debug.DrawLine((Vector3)waypoints[counter], (Vector3)waypoints[0], Color.blue);
					}
				}
			}
		}
		if (Application.isPlaying)
		{
			ppoint -= Time.deltaTime;
			if (!(ppoint >= 0))
			{
				purpleArray.Add(transform.position);
				ptimes++;
				if (ptimes > SlerpSegments)
				{
					purpleArray.RemoveAt(0);
					ptimes--;
				}
				ppoint = ((1/speed) * 0.75f);
			}
			SelectColor();
			if (((ptimes >= 1) && useSlerp))
			{
				counter = 0;
				for (; counter < (ptimes - 1); counter++)
				{
					object firstVec = purpleArray[counter];
					object secondVec = purpleArray[(counter + 1)];
					Debug.DrawLine((Vector3)firstVec, (Vector3)secondVec, Color.magenta);
				}
			}
		}
	}

	public virtual void SelectColor()
	{
	}

}
