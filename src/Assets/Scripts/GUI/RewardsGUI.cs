using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/*! 
 * \brief This GUI shows the coins that the bought houses have ready at the start.
 * 
 * Each ready house gives a tenth of its price.
 * This GUI is called from Main.
 */
public class RewardsGUI : Gui
{
	public HousesController house_controller; //< HousesController class.
	public Text coins_text; //< List of the coins ready of each house.
	private int coins; //< Coins ready to collect.
	private List<House> ready_houses = new List<House> (); //< Bought houses with coins ready.

	//! Show the GUI only if some bought house has coins ready.
	public override void show ()
	{
		coins = 0;
		ready_houses.Clear ();
		coins_text.text = string.Empty;
		foreach (House house in house_controller.houses_list) {
			if (house.b_bought == 1 && house.b_coins_rewards_ready) {
				ready_houses.Add (house);
				coins += house.getPrice () / 10;
				coins_text.text += house.name + ": +" + house.getPrice () / 10 + "\n";
			}
		}
		if (coins == 0) {
			hide ();
			return;
		}
		base.show ();
	}

	//! Collect the coins and restart the timers of the houses.
	public void collect ()
	{
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.click, 0, false, 1);
		EventsActivity.getInstance ().Event_GUI.Feedback_GUI.feedbackAnim (Reward.REWARD_TYPE.MONEY);
		new Reward (Reward.REWARD_TYPE.MONEY, coins).getReward (1.5f);
		foreach (House house in ready_houses) {
			house.collectCoins ();
		}
		hide ();
	}

	//! Hide this GUI on boot.
	private void Start ()
	{
		hide ();
	}
}
