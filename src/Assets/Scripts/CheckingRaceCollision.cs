/*
 * Tells RaceActivity a checkpoint was reached when any vehicle-tagged collider except the
 * competition car enters.
 */
using UnityEngine;

public class CheckingRaceCollision : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "vehicle" && other.transform.parent.name != "competition_car"){
			RaceActivity.getInstance().checkPoint();
		}
	}
}
