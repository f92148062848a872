/*
 * Locks a thief caught by an agent: the thief becomes a child of the jail with fixed local scale,
 * position and rotation, and after 2.5 seconds is removed with an explosion, the event is reported
 * as successful and the thief is reset.
 */
using UnityEngine;
using System.Collections;

public class JailController : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if(other.gameObject.name == "Thief"){
			other.gameObject.transform.parent = transform;
			other.gameObject.transform.localScale = new Vector3(0.08f,0.49f,0.1f);
			other.gameObject.transform.localPosition = new Vector3(0,-0.15f,0);
			other.gameObject.transform.localEulerAngles = new Vector3(0,0,0);
			// Clears the carrying animation flag on the agent that caught the thief, since the
			// thief is no longer carried.
			other.gameObject.GetComponent<ThiefController>().catcher.GetComponent<AgentController>().agent_route.animation_controller.b_taking_object = false;
			StartCoroutine(DestroyThief(other.gameObject));
			other.gameObject.GetComponent<ThiefController>().place_arrows.SetActive(false);
		}
	}

	/// <summary>
	/// The 2.5-second delay leaves the jailed thief visible before it disappears.
	/// </summary>
	IEnumerator DestroyThief(GameObject Thief){
		yield return new WaitForSeconds(2.5f);
		destroyGO.disableGOexplosion(Thief.transform);
		EventsActivity.getInstance().successEvent();
		Thief.GetComponent<ThiefController>().iniThief();
	}
}
