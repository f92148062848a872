/*
 * Cures ill characters and citizens that enter this trigger. A collider tagged character must be
 * ILL according to its AgentController, and one tagged pnj must be ILL according to its
 * CitizienController. Either is set back to NORMAL, plays a jump, is reported to the PNJ
 * controller as cured and earns appeal and coins with feedback animations and a sound. Each cure
 * then calls wastePersonalObject with "vaccine" and -1 on the inspector-assigned agent_controller.
 */
using UnityEngine;

public class VaccineController : MonoBehaviour {
	public AgentController agent_controller;

	void OnTriggerEnter(Collider other) {
		// Colliders with other tags, and ones that are not ill, get no reward and trigger no
		// wastePersonalObject call.
		if (other.gameObject.tag=="character") {
			if (other.gameObject.GetComponent<AgentController>().agent_state == AgentController.AGENT_STATE.ILL) {
				other.gameObject.GetComponent<AgentController>().changeState(AgentController.AGENT_STATE.NORMAL);
				other.gameObject.GetComponent<AgentController>().agent_route.animation_controller.JumpAnim();
				EventsActivity.getInstance().PNJ_controller.cureIll(other.gameObject);
				EventsActivity.getInstance().Main_GUI.increaseStat("appeal",Params.vaccine_cure_value,1.8f);
				EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.APPEAL,other.gameObject.transform.position,1);
				EventsActivity.getInstance().Main_GUI.increaseStat("coins",Params.vaccine_cure_coins,1.8f);
				EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.MONEY,other.gameObject.transform.position,1);
				SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.positive_action, 0, false, 1f);
				// This runs once per cure, after the rewards. It uses the carrier set in the
				// inspector, not the collider that was cured.
				agent_controller.wastePersonalObject("vaccine",-1);
			}
		}
		else if (other.gameObject.tag=="pnj"){
			if (other.gameObject.GetComponent<CitizienController>().citizien_state == CitizienController.CITIZIEN_STATE.ILL) {
				other.gameObject.GetComponent<CitizienController>().changeState(CitizienController.CITIZIEN_STATE.NORMAL,false);
				other.gameObject.GetComponent<CitizienController>().animation_controller.JumpAnim();
				EventsActivity.getInstance().PNJ_controller.cureIll(other.gameObject);
				EventsActivity.getInstance().Main_GUI.increaseStat("appeal",Params.vaccine_cure_value,1.8f);
				EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.APPEAL,other.gameObject.transform.position,1);
				EventsActivity.getInstance().Main_GUI.increaseStat("coins",Params.vaccine_cure_coins,1.8f);
				EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.MONEY,other.gameObject.transform.position,1);
				SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.positive_action, 0, false, 1f);
				agent_controller.wastePersonalObject("vaccine",-1);
			}
		}
	}
}
