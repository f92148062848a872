/*
 * Ends the injured-person event: when the doctor in Doctors[1] of the injured person's
 * InjuredController walks into the hospital trigger, that doctor is walked inside and frozen.
 * After four seconds the injured person is restored, both doctors are placed back outside, success
 * is reported and a new injured person is set up. The trigger is made solid during that wait and
 * becomes a trigger again afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HospitalController : MonoBehaviour {
	public Transform point_inside;
	public Transform point_outside1;
	public Transform point_outside2;
	public GameObject injured;
	public GameObject doctorwoman;
	public GameObject doctorman;
	public GameObject hospital_entry2;
	// Use this for initialization
	void Start () {
		doctorwoman = GameObject.Find("/Agents/Doctorwoman");
		doctorman = GameObject.Find("/Agents/Doctorman");
	}
	/// <summary>
	/// The injured person is looked up again each time the hospital is enabled rather than once in
	/// Start.
	/// </summary>
	void OnEnable(){
		injured = GameObject.Find("/PNJs/Injured");
	}
	void OnTriggerEnter(Collider other){
		if((other.gameObject.name == "Doctorman")||(other.gameObject.name == "Doctorwoman")){
			// Only the doctor held in Doctors[1] ends the event; the other doctor passes through.
			if(other.gameObject == injured.GetComponent<InjuredController>().Doctors[1]) {
				other.gameObject.GetComponent<AgentController>().GoTo(point_inside.position);
				// Turning the trigger into a solid collider stops further OnTriggerEnter calls
				// during the four-second wait.
				this.gameObject.GetComponent<BoxCollider>().isTrigger = false;
				other.gameObject.GetComponent<AgentController>().enabled = false;
				StartCoroutine(EndHospitalEvent());
				hospital_entry2.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Runs four seconds after the doctor enters, then restores the trigger so the next event can
	/// finish here.
	/// </summary>
	IEnumerator EndHospitalEvent(){
		yield return new WaitForSeconds(4f);
		injured.GetComponent<InjuredController>().RestoreValues();
		goOutside();
		this.gameObject.GetComponent<BoxCollider>().isTrigger = true;
		EventsActivity.getInstance().successEvent();
		injured.GetComponent<InjuredController>().iniInjured();
	}

	/// <summary>
	/// Teleports both doctors to the outside points, turns them (180° and 90°) and re-enables their
	/// AgentController movement.
	/// </summary>
	public void goOutside(){
		doctorman.transform.position = point_outside1.position;
		doctorman.transform.Rotate(new Vector3(0,-180,0));
		doctorman.GetComponent<AgentController>().enabled = true;
		doctorwoman.transform.position = point_outside2.position;
		doctorwoman.transform.Rotate(new Vector3(0,-90,0));
		doctorwoman.GetComponent<AgentController>().enabled = true;
	}
}
