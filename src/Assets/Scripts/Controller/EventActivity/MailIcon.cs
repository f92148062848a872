/*
 * One mailbox's icon: registers itself with MailboxesController in Awake and keeps that
 * controller's available_mailboxes list in step with the object's enabled state through OnEnable
 * and OnDisable. The controller turns the icon and its selection base on or off with EnableMailBox
 * and DisableMailBox. When the postwoman arrives holding a letter at an enabled box, the delivery
 * is reported and the box switches off 0.6 seconds later.
 */
using UnityEngine;
using System.Collections;

public class MailIcon : MonoBehaviour {
	MailboxesController mail_boxes_controller;
	/// <summary>
	/// True only between EnableMailBox and DisableMailBox; deliveries count only while it is set.
	/// </summary>
	private bool mail_enabled;
	public int id_mail_box;
	public GameObject mail_icon;
	GameObject selection_base;
	// Use this for initialization
	void Awake () {
		// Awake runs before OnEnable, so the controller reference is ready when OnEnable adds the
		// id.
		mail_boxes_controller = GameObject.Find("/Mailboxes").GetComponent<MailboxesController>();
		mail_boxes_controller.mail_boxes_icons.Add(this);
		mail_icon = transform.FindChildByName("Mail_icon").gameObject;
		// The selection base is found on the parent, not on this object.
		selection_base = transform.parent.FindChildByName("selection_base").gameObject;
		mail_icon.SetActive(false);
		selection_base.SetActive(false);
	}

	public void EnableMailBox(){
		mail_enabled = true;
		mail_icon.SetActive(true);
		selection_base.SetActive(true);
	}
	public void DisableMailBox(){
		mail_enabled = false;
		mail_icon.SetActive(false);
		selection_base.SetActive(false);
	}

	void OnEnable () {
		mail_boxes_controller.available_mailboxes.Add(id_mail_box);
	
	}

	void OnDisable () {
		mail_boxes_controller.available_mailboxes.Remove(id_mail_box);
	
	}

	void OnTriggerEnter (Collider other) {
		Debug.Log("collision "+other.name);
		// Requires all three: the postwoman, an enabled box and "letter" as her selected object.
		if(other.gameObject.name == "Postwoman" && mail_enabled && other.gameObject.GetComponent<AgentController>().selected_object.name == "letter"){
			StartCoroutine(DisableWait());
			mail_boxes_controller.PostGiven(id_mail_box);
			SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.positive_action, 0, false);
		}
	}

	/// <summary>
	/// The 0.6 s wait matches the delay in MailboxesController.PostGivenWait.
	/// </summary>
	IEnumerator DisableWait () {
		yield return new WaitForSeconds(0.6f);
		DisableMailBox();
	}

}
