/*
 * Path point trigger: its index comes from its name, such as "Point3" → 3, and it calls Arrive on
 * an entering citizen targeting it.
 */
using UnityEngine;

public class CitizienPointController : MonoBehaviour {

	int id_Point;

	void Start () {
		id_Point = int.Parse ( name.Replace("Point",string.Empty));
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.name.Contains ("Citizien") && other.GetComponent<CitizienController>().current_waypoint == id_Point) 
		{
			//avisamos al CitizienController
			other.GetComponent<CitizienController>().Arrive();
		}
	}
}
