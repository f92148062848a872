/*
 * Handles an injured person carried on a stretcher: once two distinct objects named Doctorman or
 * Doctorwoman touch its trigger, both take the litter and the compass points at special building
 * 102. From then on LateUpdate places the first doctor two units behind the second and the injured
 * midway between them, one unit up. iniInjured releases the doctors and puts the object back at
 * its saved pose, inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class InjuredController : MonoBehaviour {
	public List<GameObject> Doctors = new List<GameObject>();
	TransformData orig_transform;

	// Use this for initialization
	void Awake () {
		orig_transform = TransformUtils.Clone(transform);
	}

	//cuando llegan los dos medicos cogen la camilla
	void OnTriggerEnter(Collider other){
		if((other.gameObject.name == "Doctorman" || other.gameObject.name == "Doctorwoman") && !Doctors.Contains(other.gameObject)){
			Doctors.Add(other.gameObject);
			// Only the second arrival starts the carry; a doctor entering again is ignored by the
			// Contains check.
			if(Doctors.Count == 2){
				Doctors[0].GetComponent<DoctorController>().LitterTaken();
				Doctors[1].GetComponent<DoctorController>().LitterTaken();
				CompassActivity.getInstance().useCompass(UrbanActivity.getInstance().getSpecialBuilding(102).building_GO_reference, false);
			}
		}
	}

	//el primer medico sigue al segundo con el herido en la camilla
	void LateUpdate(){
		if(Doctors.Count == 2){
			Transform front = Doctors[1].transform;
			Doctors[0].transform.position = front.position - front.forward * 2f;
			Doctors[0].transform.rotation = front.rotation;
			transform.position = (Doctors[0].transform.position + front.position) / 2 + Vector3.up;
			transform.rotation = front.rotation;
		}
	}

	public void RestoreValues(){
		for(int i=0; i<Doctors.Count; i++){
			Doctors[i].GetComponent<AgentController>().agent_route.animation_controller.b_taking_object = false;
		}
		Doctors.Clear();
	}

	public void iniInjured(){
		RestoreValues();
		transform.position = orig_transform.position;
		transform.rotation = orig_transform.rotation;
		gameObject.SetActive(false);
	}
}
