/*
 * Refuels vehicles and makes a tow hook release its car when they enter the station trigger.
 */
using UnityEngine;

public class FuelStationController : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "vehicle"){
			// The collider tagged "vehicle" is a child; carController sits on its parent.
			other.gameObject.transform.parent.gameObject.GetComponent<carController>().Refuel();
		}
		if(other.gameObject.name == "hook"){
			other.gameObject.GetComponent<hookCollision>().leaveCar();
		}
	}
}
