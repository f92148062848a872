using UnityEngine;

//Grieta que el terremoto deja en una calle (RoadN); un obrero con el destornillador la arregla y la calle sale de broken_roads
public class BreakGroundController : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if(BrittleObject.Repair(other, transform)){
			transform.parent.parent.GetComponent<RoadsController>().broken_roads.Remove(int.Parse(transform.parent.name.Replace("Road", string.Empty)));
			Destroy(gameObject);
		}
	}
}
