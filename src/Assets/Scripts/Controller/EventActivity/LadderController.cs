/*
 * Hands a cat that touches the ladder to the FiremanController on the ladder's parent, with the
 * cat id read from its parent's CatIcon.
 */
using UnityEngine;

public class LadderController : MonoBehaviour {
	void OnTriggerEnter(Collider other){
		if(other.gameObject.name == "Cat"){
			transform.parent.GetComponent<FiremanController>().UpLadder(other.gameObject, other.gameObject.transform.parent.GetComponent<CatIcon>().cat_id);
		}
	}
}
