/*
 * Runs a fireman's cat rescue. Selecting "ladder" shows the ladder model. UpLadder, which works
 * only while the agent is selected, disables the AgentController, AgentRoute and BoxCollider and
 * starts a climb. LateUpdate moves the fireman model up the ladder, attaches the cat icon, brings
 * it back down and then starts EndEvent. EndEvent pays rewards, destroys the icon, re-enables the
 * components and reports the rescue to CatFocus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FiremanController : MonoBehaviour {

	public CatFocusController CatFocus;
	public GameObject ladder;

	private GameObject cat_icon;
	private int cat_id;

	public TransformData transform_cat;

	public Transform transform_fireman;

	public Transform ladder_up_transform;

	private AgentRoute agent_route;
	private AgentController agent_controller;


	private bool b_enable_up_animation, b_enable_down_animation;

	void OnEnable()
	{
		agent_controller.OnChangeObject += changeObject;
	}

	void OnDisable()
	{
		agent_controller.OnChangeObject -= changeObject;
	}

	void Awake()
	{
		agent_route = GetComponent<AgentRoute>();
		agent_controller = GetComponent<AgentController>();
	}


	void changeObject()
	{
		if (agent_controller.selected_object.name == "ladder") 
		{
			ladder.SetActive(true);
			agent_route.animation_controller.b_taking_object = true;
		} 
		else 
		{
			ladder.SetActive(false);

			// Objects other than "ladder" and "empty-hands" leave b_taking_object as it was.
			if (agent_controller.selected_object.name == "empty-hands") 
			{
				agent_route.animation_controller.b_taking_object = false;
			}
		}
	}

	void LateUpdate()
	{
		// Climbing pauses whenever the agent is not selected.
		if (agent_controller.selected) 
		{
			if (b_enable_up_animation) 
			{
				transform_cat = TransformUtils.Clone(cat_icon.transform);

				// Time.deltaTime * 6 gives 6 units per second, independent of frame rate.
				transform_fireman.position = Vector3.MoveTowards(transform_fireman.position, ladder_up_transform.position, Time.deltaTime*6);

				agent_route.animation_controller.b_blocked = false;

				if (Vector3.Distance(transform_fireman.position, ladder_up_transform.position) < 1 ) 
				{
					b_enable_up_animation = false; 
					b_enable_down_animation = true;
					// Reparenting lets the cat ride down 5.5 units above the fireman.
					cat_icon.transform.parent = transform_fireman;
					cat_icon.transform.localPosition = new Vector3(0,5.5f,0);
				}
			}

			if (b_enable_down_animation) 
			{				
				// Local origin is the model's resting place under its parent.
				transform_fireman.localPosition = Vector3.MoveTowards(transform_fireman.localPosition, new Vector3(0,0,0), Time.deltaTime*6);

				agent_route.animation_controller.b_blocked = false;
				agent_route.animation_controller.RunAnim();

				if (Vector3.Distance(transform_fireman.localPosition, new Vector3(0,0,0)) < 0.2f ) 
				{
					transform_fireman.localPosition = new Vector3(0,0,0);

					// Clearing the flag before StartCoroutine makes EndEvent start once.
					b_enable_down_animation = false;
					StartCoroutine(EndEvent());
				}
			}
		}
	}

	public void UpLadder(GameObject cat,int id)
	{
		if (agent_controller.selected) 
		{
			cat_icon = cat;
			cat_id = id;

			cat_icon.GetComponent<BoxCollider>().isTrigger = false; //desactivamos el trigger del gato mientras sube
			// b_agent_is_running is set before AgentRoute is disabled, so it stays true during the
			// climb.
			GetComponent<AgentController>().enabled = false;
			agent_route.b_agent_is_running = true;
			agent_route.animation_controller.b_blocked = false;
			agent_route.animation_controller.RunAnim();
			GetComponent<AgentRoute>().enabled = false;

			b_enable_up_animation = true;

			GetComponent<BoxCollider>().enabled = false;
		}
	}


	IEnumerator EndEvent()
	{
		//cambiamos el objeto seleccionado al de por defecto
		agent_controller.ChangeSelectedObject (ObjectsActivity.getInstance().empty_hands);

		agent_route.animation_controller.IdleAnim();
		yield return new WaitForSeconds(0.8f);

		// A sprite matching none of the three names pays 0.
		int appeal_reward=0;
		int coins_reward=0;

		if (cat_icon.transform.FindChild("cat").GetComponent<Image>().sprite.name == "gato1") 
		{
			appeal_reward = Params.cat1_appeal_value;
			coins_reward = Params.cat1_coin_value;
		}
		else if (cat_icon.transform.FindChild("cat").GetComponent<Image>().sprite.name == "gato2") 
		{
			appeal_reward = Params.cat2_appeal_value;
			coins_reward = Params.cat2_coin_value;
		}
		else if (cat_icon.transform.FindChild("cat").GetComponent<Image>().sprite.name == "gato3") 
		{
			appeal_reward = Params.cat3_appeal_value;
			coins_reward = Params.cat3_coin_value;
		}

		EventsActivity.getInstance().Main_GUI.increaseStat("appeal",appeal_reward,1.8f);
		EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.APPEAL,cat_icon.transform.position,1);

		EventsActivity.getInstance().Main_GUI.increaseStat("coins",coins_reward,1.8f);
		EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.MONEY,cat_icon.transform.position,1);

		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.positive_action);
		destroyGO.destroyGOexplosion(cat_icon.transform);
		
		// The agent is stopped before AgentController and AgentRoute run again, so it does not
		// resume its old route.
		agent_controller.stopAgent(false);
		agent_controller.enabled = true;

		GetComponent<AgentRoute>().enabled = true;
		agent_route.b_agent_is_running = false;
		
		//desactivamos evento
		CatFocus.CatSaved(cat_id);

		GetComponent<BoxCollider>().enabled = true;
	}
}
