/*
 * Lets a police character catch the thief: the first Policeman or Policewoman to touch it becomes
 * catcher, the thief stops following its route and is parented behind the officer, the jail arrows
 * appear as the compass target, and coins are awarded with feedback and a sound. iniThief undoes
 * all of this from the transform saved in Awake and leaves the thief inactive.
 */
using UnityEngine;

public class ThiefController : MonoBehaviour {
	public GameObject catcher;
	public GameObject place_arrows;		//flechas de la carcel
	AgentRoute agent_route;
	TransformData orig_transform;

	// Use this for initialization
	void Awake () {
		agent_route = GetComponent<AgentRoute>();
		orig_transform = TransformUtils.Clone(transform);
		place_arrows.SetActive(false);
	}

	//un policia atrapa al ladron y se lo lleva a la carcel
	void OnTriggerEnter(Collider other){
		// The null check makes the catch happen once until iniThief clears catcher.
		if(catcher == null && (other.gameObject.name == "Policeman" || other.gameObject.name == "Policewoman")){
			catcher = other.gameObject;
			catcher.GetComponent<AgentController>().agent_route.animation_controller.b_taking_object = true;
			agent_route.enabled = false;
			// Parenting makes the thief move with the officer; it is then placed 1.5 units behind
			// him.
			transform.parent = catcher.transform;
			transform.position = catcher.transform.position - catcher.transform.forward * 1.5f;
			transform.rotation = catcher.transform.rotation;
			place_arrows.SetActive(true);
			CompassActivity.getInstance().useCompass(place_arrows, false);
			EventsActivity.getInstance().Main_GUI.increaseStat("coins",Params.thief_coin_value,1.8f);
			EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.MONEY,transform.position,1);
			SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.positive_action, 0, false, 1f);
		}
	}

	//devolvemos el ladron a su sitio, desactivado y sin policia
	public void iniThief(){
		if(catcher != null)
			catcher.GetComponent<AgentController>().agent_route.animation_controller.b_taking_object = false;
		catcher = null;
		place_arrows.SetActive(false);
		// Parent is restored first so the saved local pose is applied relative to the original
		// parent.
		transform.parent = orig_transform.parent;
		transform.localPosition = orig_transform.localPosition;
		transform.localRotation = orig_transform.localRotation;
		transform.localScale = orig_transform.localScale;
		agent_route.enabled = true;
		gameObject.SetActive(false);
	}
}
