/*
 * Toggles the carried letters and the matching carrying flag on the character's animation
 * controller together; Awake starts with both off.
 */
using UnityEngine;

public class PostwomanController : MonoBehaviour {

	public 	GameObject 			letters;		//cartas 3D que lleva en la mano

	private AnimationController anim;

	void Awake()
	{
		anim = GetComponent<AgentController>().agent_route.animation_controller;

		hideLetters();
	}

	public void showLetters()
	{
		letters.SetActive(true);
		anim.b_taking_object = true;
	}

	public void hideLetters()
	{
		letters.SetActive(false);
		anim.b_taking_object = false;
	}
}
