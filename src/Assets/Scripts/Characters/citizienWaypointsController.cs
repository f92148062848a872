using System.Collections.Generic;
using UnityEngine;

public class citizienWaypointsController : MonoBehaviour {

	public List<Vector3> waypoints = new List<Vector3>();

	//los puntos son los hijos Point0..PointN, en orden
	void Awake()
	{
		Transform point = transform.Find("Point0");
		while (point != null)
		{
			waypoints.Add(point.position);
			point = transform.Find("Point" + waypoints.Count);
		}
	}

	//punto inicial aleatorio
	public int getRandomIniPoint()
	{
		return Random.Range(0, waypoints.Count);
	}
}
