/*
 * A pickup that hides itself at Start. When an object whose name contains Doctor enters it, it
 * hides again, gives that agent 5 vaccines and points the compass at the nearest ill character.
 */
using UnityEngine;

public class GetCurePoint : MonoBehaviour {
	public PNJController pnj_controller;


	// Use this for initialization
	void Start () {
		gameObject.SetActive (false);
	}

	void OnTriggerEnter (Collider other) {
		if(other.gameObject.name.Contains("Doctor")){
			gameObject.SetActive (false);
			other.gameObject.GetComponent<AgentController>().AddPersonalObject("vaccine", 5);
			CompassActivity.getInstance().useCompass(pnj_controller.getNearestIll(), false);
			destroyGO.disableGOexplosion(transform);
		}
	}
}
