using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/*! 
 * \brief This GUI manages the missions GUI.
 * 
 * This class manages all the GUI that are related with the missions.
 * If a mission is going to start it shows a GUI.
 * If a mission is completed it shows a reward GUI.
 * If a mission is failed it shows the failed GUI.
 * This class is called from TouchMover.
 * It calls these classes:	SoundManagerActivity
							TemplatesActivity
 */
public class EventGUI : Gui
{
	public GameObject MissionGUI; //< Mission GUI.
	public GameObject RewardGUI; //< Reward GUI.
	public GameObject FailGUI; //< Fail GUI.
	public GameObject character_detail; //< The character loaded to the GUI.
	public GameObject character_detail2; //< The character loaded to the GUI.
	public Text mission_text; //< Text of the description of the mission.
	public Text mission_title; //< Text of the title of the mission.
	public Text start_mission; //< Text of the button of start the mission.
	public Text reward1; //< Text of the reward.
	public Text reward2; //< Text of the reward.
	public Text fail1; //< Text of the description of the failed mission.
	public Text fail2; //< Text of the description of the failed mission.
	public FeedbackGUI Feedback_GUI; //< FeedbackGUI class.
	/// <summary>
	/// show and hide keep this flag in step with visibility.
	/// </summary>
	public bool b_GUI_showed; //< Is true if a GUI is showed and we dont have to process the touch input.

	//Rewards of the event
	private List<Reward> rewards = new List<Reward> ();

	//! Show the mission GUI.
	/*!
	 * Shows the GUI with the text of the mission and the enemy.
	 * \param _event Event instance.
	 */
	public void showMissionGUI (GameEvent _event)
	{
		show ();
		MissionGUI.SetActive (true);
		MissionGUI.GetComponent<TweenScaleAnimation> ().iniAnim ();
		mission_text.text = _event.descrip;
		mission_title.text = Language.Get ("mission", "General").ToUpper ();
		// A visible countdown switches the label to "continue", and StartMission then closes the
		// GUI without starting the event again.
		if (!EventsActivity.getInstance ().Main_GUI.coundown.activeSelf) {
			start_mission.text = Language.Get ("start", "General").ToUpper ();
		} else {
			start_mission.text = Language.Get ("continue", "General").ToUpper ();
		}
		RewardGUI.SetActive (false);
		FailGUI.SetActive (false);
		// Both character slots are cleared first, so a figure from a previous event does not
		// remain. Event types not listed below show no figure.
		character_detail.SetActive (false);
		character_detail2.SetActive (false);
		//Show the sprite of the enemy on this GUI
		if (_event.type == GameEvent.EVENT_TYPE.THIEF) {
			character_detail.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("characters/Thief");
			character_detail.SetActive (true);
		} else if (_event.type == GameEvent.EVENT_TYPE.MAIL) {
			character_detail.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("characters/Postwoman");
			character_detail.SetActive (true);
		} else if (_event.type == GameEvent.EVENT_TYPE.INJURED) {
			character_detail.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("characters/child");
			character_detail.SetActive (true);
		} else if (_event.type == GameEvent.EVENT_TYPE.BROKEN_CAR || _event.type == GameEvent.EVENT_TYPE.MERCHANT || _event.type == GameEvent.EVENT_TYPE.EARTHQUAKE) {
			character_detail.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("characters/Workerman");
			character_detail.SetActive (true);
			character_detail2.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("characters/Workerwoman");
			character_detail2.SetActive (true);
		} else if (_event.type == GameEvent.EVENT_TYPE.FIRE) {
			character_detail.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("characters/Fireman");
			character_detail.SetActive (true);
			character_detail2.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("characters/Firewoman");
			character_detail2.SetActive (true);
		} else if (_event.type == GameEvent.EVENT_TYPE.EPIDEMY) {
			character_detail.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("characters/Doctorwoman");
			character_detail.SetActive (true);
			character_detail2.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("characters/Doctorman");
			character_detail2.SetActive (true);
		}
	}

	//! Called when the user touch the mission button.
	public void infoMissionBtn ()
	{
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.click, 0, false, 1);
		// Requires at least one current event; an empty list makes the index throw.
		showMissionGUI (EventsActivity.getInstance ().current_events [0]);
	}

	//! Show the reward GUI.
	/*!
	 * Show the Reward GUI and makes animations.
	 * \param _rewards Rewards of the event.
	 */
	public void showRewardGUI (List<Reward> _rewards)
	{
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.mission_positive, 0, false, 1);
		show ();
		// The list is kept and granted only later, when GetReward runs.
		rewards = _rewards;
		MissionGUI.SetActive (false);
		RewardGUI.SetActive (true);
		FailGUI.SetActive (false);
		RewardGUI.GetComponent<TweenScaleAnimation> ().iniAnim ();
		reward1.text = Language.Get ("congratulations", "General").ToUpper () + "!";
		reward2.text = Language.Get ("mission_completed", "General") + ".";
		// The first reward while tutorial 4 is unfinished advances that tutorial.
		if (AppPlayerPrefs.getValue ("tutorial4", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0") {
			HelperActivity.getInstance ().nextMessage_tutorial4 ();
		}
	}

	//! Show the failed GUI.
	public void showFailGUI ()
	{
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.mission_negative, 0, false, 1);
		show ();
		MissionGUI.SetActive (false);
		RewardGUI.SetActive (false);
		FailGUI.SetActive (true);
		FailGUI.GetComponent<TweenScaleAnimation> ().iniAnim ();
		fail1.text = Language.Get ("fail", "General").ToUpper ();
		fail2.text = Language.Get ("mission_failed", "General");
	}

	//! Start a mission and hide this GUI.
	public void StartMission ()
	{
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.click, 0, false, 1);
		if (!EventsActivity.getInstance ().Main_GUI.coundown.activeSelf) {
			EventsActivity.getInstance ().startNewEvent (EventsActivity.getInstance ().current_events [0]);
		}
		hide ();
	}

	//! Show this GUI.
	public override void show ()
	{
		b_GUI_showed = true;
		base.show ();
	}

	//! Hide this GUI.
	public override void hide ()
	{
		b_GUI_showed = false;
		base.hide ();
	}

	//! Get the rewards and makes the animations of the reward.
	//! For each reward prepares the animation template and calls getReward function.
	public void GetReward ()
	{
		for (int a = 0; a < rewards.Count; a++) {
			if (rewards [a].type == Reward.REWARD_TYPE.COINS) {
				// Coins get five feedback animations aimed at Vector3.zero; other types get one
				// with the default position.
				Feedback_GUI.feedbackAnim (rewards [a].type, Vector3.zero, 5);
			} else {
				Feedback_GUI.feedbackAnim (rewards [a].type);
			}
			// Every reward is granted with the same 1.5f argument.
			rewards [a].getReward (1.5f);
		}
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.click, 0, false, 1);
		hide ();
	}

	//! Start, hide this GUI.
	private void Start ()
	{
		// Starting hidden also leaves b_GUI_showed false, so touch input is processed from boot.
		hide ();	
	}

}
