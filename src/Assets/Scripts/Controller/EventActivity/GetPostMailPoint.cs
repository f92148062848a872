/*
 * Pickup point for the post mission: it hides itself at start, and when the postwoman reaches it,
 * it hides again and asks MailboxesController for new letter destinations.
 */
using UnityEngine;

public class GetPostMailPoint : MonoBehaviour {
	MailboxesController mailboxes_controller;

	// Use this for initialization
	void Start () {
		// Stays hidden until MailboxesController.init activates it.
		this.gameObject.SetActive(false);
		mailboxes_controller = GameObject.Find("/Mailboxes").GetComponent<MailboxesController>();
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.name == "Postwoman") {
			this.gameObject.SetActive(false);
			// Asks for up to three destinations: with 5 free mailboxes it asks for 3, with 2 it
			// asks for 2.
			mailboxes_controller.getNewPostDestinations(Mathf.Clamp(mailboxes_controller.available_mailboxes.Count,0,3));
			destroyGO.disableGOexplosion(transform);
		}
	}
}
