using UnityEngine;

//Grieta que el terremoto deja en una calle (RoadN); un obrero con el destornillador la arregla y la calle sale de broken_roads
public class BreakGroundController : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if(other.gameObject.name.Contains("Worker") && other.gameObject.GetComponent<AgentController>().selected_object.name == "screwdriver"){
			EventsActivity.getInstance().Main_GUI.increaseStat("coins",Params.repair_coins,1.8f);
			EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.MONEY,transform.position,1);
			EventsActivity.getInstance().Main_GUI.increaseStat("appeal",Params.repair_appeal,1.8f);
			EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.APPEAL,transform.position,1);
			SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.positive_action, 0, false, 1f);
			transform.parent.parent.GetComponent<RoadsController>().broken_roads.Remove(int.Parse(transform.parent.name.Replace("Road", string.Empty)));
			Destroy(gameObject);
		}
	}
}
