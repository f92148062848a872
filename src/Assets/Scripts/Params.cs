using UnityEngine;

///<summary>
/// This is a list of moddeables params in the game. 
/// Dont put in this list plain numbers coming from simple gameobjects in assets
///</summary>
public static class Params 
{
	public static int thief_coin_value = 10;
	public static int cat1_coin_value = 10;
	public static int cat1_appeal_value = 10;
	public static int cat2_coin_value = 15;
	public static int cat2_appeal_value = 15;
	public static int cat3_coin_value = 20;
	public static int cat3_appeal_value = 20;
	public static int house_coin_time = 300;
	public static int shop_max_stock = 15;
	public static int shop_stock_coins_reward = 20;

	//arbitrary starting time
	public static float maxTimeWaitForRubish = 600;
	/// <summary>
	/// Same units as maxTimeWaitForRubish.
	/// </summary>
	public static float timeCleanningEvaluation = 300;

	public static int rubish_bag = 5;
	//this is starting value
	public static int cleanning_decrease_for_rubish = 20;

	//time to eval traffic jam for fail to appeal
	public static float update_time_traffic_jam_appeal = 10;
	public static int vaccine_cure_value = 10;
	public static int vaccine_cure_coins = 10;

	public static int appeal_comission = 10;
	public static int repair_coins = 5;
	public static int repair_appeal = 3;
	public static int race_coins = 50;

	public static int pilot_max_wait = 120;
	public static int population_for_car = 1000;
	public static int population_for_citizien = 400;

	public static int appeal_for_buy_improves = 40;
	public static int ref_improve_prices = 100;

	/// <summary>
	/// Upper bound for a stat. Names match exactly and case-sensitively.
	/// </summary>
	public static int getMax(string stat_name){
		if(stat_name == "coins"){
			return 99999;
		}
		if(stat_name == "appeal"){
			return 100;
		}
		if(stat_name == "cleanning"){
			return 100;
		}
		if(stat_name == "population"){
			return 99999;
		}
		// Any other name, including a misspelling, yields a max of 0.
		return 0;
	}
}
