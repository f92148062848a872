using UnityEngine;

//Farola o boca de riego que se rompe; un obrero con el destornillador la arregla
public class BrittleObject : MonoBehaviour {
	public bool b_broken;
	GameObject broken_icon;

	// Use this for initialization
	void Awake () {
		broken_icon = transform.FindChildByName("broken_icon").gameObject;
		broken_icon.SetActive(false);
	}

	public void Break(){
		b_broken = true;
		broken_icon.SetActive(true);
	}

	void OnTriggerEnter (Collider other) {
		if(b_broken && Repair(other, transform)){
			b_broken = false;
			broken_icon.SetActive(false);
			transform.parent.GetComponent<BrittleObjectsController>().ObjectRepaired();
		}
	}

	//un obrero con el destornillador repara lo que toca: monedas y atractivo
	public static bool Repair (Collider other, Transform broken) {
		if(!other.gameObject.name.Contains("Worker") || other.gameObject.GetComponent<AgentController>().selected_object.name != "screwdriver")
			return false;
		EventsActivity.getInstance().Main_GUI.increaseStat("coins",Params.repair_coins,1.8f);
		EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.MONEY,broken.position,1);
		EventsActivity.getInstance().Main_GUI.increaseStat("appeal",Params.repair_appeal,1.8f);
		EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.APPEAL,broken.position,1);
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.positive_action, 0, false, 1f);
		return true;
	}
}
