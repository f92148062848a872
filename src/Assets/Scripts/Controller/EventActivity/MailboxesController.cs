/*
 * Runs the post mission: init shows the pickup point, where GetPostMailPoint calls
 * getNewPostDestinations. That call picks distinct random mailboxes from available_mailboxes,
 * gives the postwoman one letter per box, lights the chosen MailIcons and points the compass at
 * the nearest one. Each delivery reported by a MailIcon through PostGiven pauses the agent,
 * removes that box after 0.6 seconds and either retargets the compass or reports success once none
 * remain. active_mailboxes holds the ids still waiting for a letter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MailboxesController : MonoBehaviour {
	public AgentController Post_agent;
	InventoryGUI inventory_GUI;
	public GameObject GetPostMailPoint;
	FeedbackGUI feedack_GUI;
	List<int> active_mailboxes = new List<int>();
	/// <summary>
	/// Filled and emptied by MailIcon.OnEnable and OnDisable.
	/// </summary>
	public List<int> available_mailboxes = new List<int>();
	/// <summary>
	/// Filled by MailIcon.Awake; searched by id in getMailIconByID.
	/// </summary>
	public List<MailIcon> mail_boxes_icons = new List<MailIcon>();
	int max_number_of_post = 5;


	// Use this for initialization
	void Start () {
		inventory_GUI = GameObject.Find("/Canvas/InventoryGUI").GetComponent<InventoryGUI>();
		feedack_GUI = GameObject.Find("/Canvas/FeedbackGUI").GetComponent<FeedbackGUI>();
	}

	public void init (){
		GetPostMailPoint.SetActive(true);
		EventsActivity.getInstance().showMissionGUI();
		UrbanActivity.getInstance().TouchCamera.AimCameraTo(GetPostMailPoint.transform.position);

		CompassActivity.getInstance().useCompass(GetPostMailPoint, false);
	}

	/// <summary>
	/// Measures from the compass origin; needs at least one active mailbox, and returns the first
	/// one when all are 1000 units or farther away.
	/// </summary>
	GameObject getNearestDestination(){
		float min_distance = 1000;
		int pos = 0;
		for(int i=0; i<active_mailboxes.Count; i++){
			float distance = Vector3.Distance(getMailIconByID(active_mailboxes[i]).mail_icon.transform.position, CompassActivity.getInstance().orig_null.position);
			if(distance < min_distance){
				pos = i;
				min_distance = distance;
			}
		}		
		return getMailIconByID(active_mailboxes[pos]).mail_icon;
	}

	/// <summary>
	/// Returns false and changes nothing when more letters are asked for than mailboxes are
	/// available.
	/// </summary>
	public bool getNewPostDestinations(int num_post){
		if(num_post <= available_mailboxes.Count){
			// Previous destinations are switched off before the list is cleared, since afterwards
			// their ids are lost.
			DisableActiveMailBoxes();
			active_mailboxes.Clear();
			for(int i=0; i<num_post; i++){
				int mail_key = available_mailboxes[Random.Range(0, available_mailboxes.Count)];
				// Redraws until it gets an id not yet chosen; this ends because num_post never
				// exceeds the number of available ids.
				while(active_mailboxes.Contains(mail_key)){
					mail_key = available_mailboxes[Random.Range(0, available_mailboxes.Count)];
				}
					
				active_mailboxes.Add(mail_key);
				Debug.Log ("carta en "+mail_key);
			}

			Post_agent.AddPersonalObject("letter", num_post);
			inventory_GUI.updateCharacterGUI(num_post);
			inventory_GUI.character_GUI.changeObjectSprite("letter", num_post);
			// Makes the letter entry of the "Post" character objects the agent's selected object,
			// which MailIcon checks for on delivery.
			Post_agent.ChangeSelectedObject(ObjectsActivity.getInstance().characters_objects["Post"][ObjectsActivity.getInstance().getObjectID(ObjectsActivity.getInstance().characters_objects["Post"],"letter")]);
			Post_agent.GetComponent<PostwomanController>().showLetters();
			Post_agent.stopAgent(false);
			EnableActiveMailBoxes();
			CompassActivity.getInstance().useCompass(getNearestDestination(), false);
			return true;
		}
		return false;
	}

	public void endEventMailBoxes(){
		Post_agent.wastePersonalObject("letter",-1);
		Post_agent.GetComponent<PostwomanController>().hideLetters();
		Post_agent.stopAgent(false);
		DisableActiveMailBoxes();
		active_mailboxes.Clear();
	}

	public void EnableActiveMailBoxes(){
		for(int i=0; i<active_mailboxes.Count; i++){
			getMailIconByID(active_mailboxes[i]).EnableMailBox();
		}
	}
	public void DisableActiveMailBoxes(){
		for(int i=0; i<active_mailboxes.Count; i++){
			getMailIconByID(active_mailboxes[i]).DisableMailBox();
		}
	}
	/// <summary>
	/// Linear search by id; when no icon matches, the first registered icon is returned.
	/// </summary>
	MailIcon getMailIconByID(int id){
		for(int i=0; i<mail_boxes_icons.Count; i++){
			if(mail_boxes_icons[i].id_mail_box == id)
				return mail_boxes_icons[i];
		}
		return mail_boxes_icons[0];
	}

	/// <summary>
	/// Stops the agent at once; the list update follows after the delay in PostGivenWait.
	/// </summary>
	public void PostGiven(int id_post){
		Post_agent.stopAgent(true);
		StartCoroutine(PostGivenWait (id_post));
	}

	IEnumerator PostGivenWait (int id_post) {
		yield return new WaitForSeconds(0.6f);
		active_mailboxes.Remove(id_post);
		Post_agent.wastePersonalObject("letter",-1);
		// The last delivered letter ends the event; otherwise the compass moves to the nearest
		// remaining box.
		if(active_mailboxes.Count == 0){
			EventsActivity.getInstance().successEvent();
		
			Post_agent.GetComponent<PostwomanController>().hideLetters();
			DisableActiveMailBoxes();
		}
		else{
			CompassActivity.getInstance().useCompass(getNearestDestination(), false);
		}
	}

}
