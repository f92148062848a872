/*
 * Confirmation dialog for a race: showGUI remembers the chosen car and fills in the reward and
 * texts, and StartRace hides the dialog, then initializes and starts the race with that car.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaceGUI : Gui {

	string car_name;
	public Text coins;
	public Text title;
	public Text question;
	public void showGUI(string _car_name)
	{
		base.show();
		coins.text = Params.race_coins+"";
		car_name = _car_name;
		title.text = Language.Get("race","General").ToUpper();
		question.text = Language.Get("race_confirmation","General");
	}

	public override void hide()
	{
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.click, 0, false);
		base.hide();
	}
	
	public void Start()
	{
		// Calls base.hide directly so the first hide plays no click sound.
		base.hide();
	}
	public void StartRace()
	{
		Analytics.GetInstance().SendScreen("Race");
		hide();
		RaceActivity.getInstance().init();
		RaceActivity.getInstance().startRace(car_name);
	}
}
