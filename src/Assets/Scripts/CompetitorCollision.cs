/*
 * Logs each entering collider's parent name and reports the competitors' arrival when the
 * competition car's vehicle collider enters.
 */
using UnityEngine;

public class CompetitorCollision : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		Debug.Log(other.transform.parent.name);
		if(other.gameObject.tag == "vehicle" && other.transform.parent.name == "competition_car"){
			RaceActivity.getInstance().CompetitorsArrive();
		}
	}
}
