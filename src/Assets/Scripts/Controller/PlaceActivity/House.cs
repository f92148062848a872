/*
 * A buyable house that produces coins over time. Awake reads its id from the object name, its
 * bought flag and the seconds since its saved timestamp; the coin timer then counts from
 * realtimeSinceStartup, and that offset lets time spent outside the app count. coinsReward sets
 * b_coins_rewards_ready once Params.house_coin_time has passed and restarts the timer after
 * collectCoins clears it. OnApplicationQuit saves a timestamp back-dated by the progress made, so
 * the timer resumes where it stopped. Unbought houses are hidden behind a price icon by inSale
 * until buyHouse, with tutorial steps controlling when icons appear.
 */
using UnityEngine;
using System.Collections;

public class House : MonoBehaviour {
	[System.Serializable]
	public enum HOUSE_TYPE
	{
		LITTLE, LITTLE_RICH, MEDIUM, BIG_POOR
	}
	int id_house;
	public HOUSE_TYPE house_type;
	/// <summary>
	/// 1 when bought, read from saved data; 0 otherwise.
	/// </summary>
	public int b_bought;
	//TUTORIAL1
	HelperGUI Helper_GUI;
	
	public bool b_coins_rewards_ready = false;
	float ini_wait_time;
	GameObject buy_icon;
	// Use this for initialization
	void Awake () {
		// The id is the number in the object's name, e.g. "House3" gives 3.
		id_house = int.Parse(this.gameObject.name.Replace("House", string.Empty));
		b_bought = int.Parse(AppPlayerPrefs.getValue(this.gameObject.name+"_bought", AppPlayerPrefs.PARAM_TYPE.INT));
		
		//TUTORIAL
		if(AppPlayerPrefs.getValue("tutorial1", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0"){
			Helper_GUI = GameObject.Find("/Canvas/HelperGUI").GetComponent<HelperGUI>();
			// While the first tutorial is not finished, every house starts unbought.
			b_bought = 0;
		}
		// Seconds between now and the saved timestamp, both counted from 1970-01-01 UTC.
		int time_elapsed_last = (int)(System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1))).TotalSeconds - int.Parse(AppPlayerPrefs.getValue(gameObject.name+"_last_time", AppPlayerPrefs.PARAM_TYPE.INT));
		// Negating it shifts the timer start into the past, so realtimeSinceStartup minus
		// ini_wait_time includes the time away.
		ini_wait_time = -time_elapsed_last;
		if(getTimeForCoins() == 1){
				b_coins_rewards_ready = true;
		}
		if(b_bought == 1){
			StartCoroutine(coinsReward());

		}
	}

	void OnApplicationQuit(){
		// Stores now minus the progress already made, e.g. with house_coin_time 600 and progress
		// 0.5 it stores now−300, so on reload the timer is again half full.
		int last_time = (int)(System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1))).TotalSeconds - (int)(getTimeForCoins()*Params.house_coin_time);
		AppPlayerPrefs.recordValue(gameObject.name+"_last_time", last_time.ToString(), AppPlayerPrefs.PARAM_TYPE.INT);
	}

	/// <summary>
	/// Hides the house and shows a price icon in its place; HousesController calls this for every
	/// unbought house.
	/// </summary>
	public void inSale(){
		buy_icon = GameObject.Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("buy_house")) as GameObject;
		// Parenting first places the icon 1.5 units above the house; moving it to the house's
		// parent keeps that world position while the house itself is deactivated.
		buy_icon.transform.parent = this.transform;
		buy_icon.transform.localPosition = new Vector3(0,1.5f,0);
		buy_icon.transform.parent = this.transform.parent.transform;
		buy_icon.GetComponent<buy_iconController>().id_house = id_house;
		// The fourth child of the icon template holds the price text.
		buy_icon.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = getPrice().ToString();
		this.gameObject.SetActive(false); //Asi no aparece nada
		//TUTORIAL
		if(AppPlayerPrefs.getValue("tutorial1", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0"){
			buy_icon.SetActive(false);
			Helper_GUI.OnBuy += showBuyIcon;
		}
	}

	public void buyHouse(){
		// Only a house that went through inSale has an icon, so only such a house can be bought.
		if(buy_icon != null){
			Destroy(buy_icon);
			GameObject instance = GameObject.Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("Particles_building_appear")) as GameObject;
			instance.transform.parent = this.transform;
			instance.transform.localPosition = new Vector3(0,0,0);
			instance.transform.parent = this.transform.parent.transform;
			b_bought = 1;
			AppPlayerPrefs.recordValue(gameObject.name+"_bought", b_bought.ToString(), AppPlayerPrefs.PARAM_TYPE.INT);
			EventsActivity.getInstance().Main_GUI.decreaseStat("coins",getPrice());
			Analytics.GetInstance().SendEvent("Actions", "buy_house_"+house_type);
			//TUTORIAL
			if(AppPlayerPrefs.getValue("tutorial1", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0"){
				HelperActivity.getInstance().nextMessage_tutorial1();
			}
		}
	}

	/// <summary>
	/// Stops any running loop first, so only one coinsReward runs per house.
	/// </summary>
	void OnEnable(){
		StopAllCoroutines();
		StartCoroutine(coinsReward());
	}

	/// <summary>
	/// Handler for the helper's OnBuy: tutorial step 6 shows house 1's icon, step 11 shows house
	/// 2's, and at other steps houses with ids above 2 show theirs; each house unsubscribes once
	/// its icon is shown.
	/// </summary>
	void showBuyIcon(){
		if(HelperActivity.getInstance().step == 6){
			if(id_house == 1){
				buy_icon.SetActive(true);
				Helper_GUI.pointArrowTo(this.gameObject, new Vector2(50,80));
				Helper_GUI.OnBuy -= showBuyIcon;
			}
		}else if(HelperActivity.getInstance().step == 11){
			if(id_house == 2){
				buy_icon.SetActive(true);
				Helper_GUI.pointArrowTo(this.gameObject, new Vector2(50,80));
				Helper_GUI.OnBuy -= showBuyIcon;
			}
		}else if(id_house > 2){
			buy_icon.SetActive(true);
			Helper_GUI.OnBuy -= showBuyIcon;
		}
	}

	/// <summary>
	/// Coin cost per house type; any other value costs 0.
	/// </summary>
	public int getPrice(){
		if(house_type == HOUSE_TYPE.LITTLE)
			return 300;
		if(house_type == HOUSE_TYPE.LITTLE_RICH)
			return 1000;
		if(house_type == HOUSE_TYPE.MEDIUM)
			return 200;
		if(house_type == HOUSE_TYPE.BIG_POOR)
			return 500;

		return 0;
	}
	/// <summary>
	/// Population added per house type; any other value adds 0.
	/// </summary>
	public int getPopulation(){
		if(house_type == HOUSE_TYPE.LITTLE)
			return 200;
		if(house_type == HOUSE_TYPE.LITTLE_RICH)
			return 100;
		if(house_type == HOUSE_TYPE.MEDIUM)
			return 500;
		if(house_type == HOUSE_TYPE.BIG_POOR)
			return 800;
		
		return 0;
	}

	/// <summary>
	/// Checks once per frame until the wait time has passed, then waits until collectCoins clears
	/// the flag and starts a new wait from that moment.
	/// </summary>
	IEnumerator coinsReward(){
		while(true){
			yield return new WaitForEndOfFrame();
			if((b_coins_rewards_ready) || (Time.realtimeSinceStartup-ini_wait_time > Params.house_coin_time)){
				b_coins_rewards_ready = true;
			}else
				continue;
			while(b_coins_rewards_ready){
				yield return new WaitForEndOfFrame();
			}
			ini_wait_time = Time.realtimeSinceStartup;
		}
	}
	/// <summary>
	/// Fraction of the wait that has passed, clamped to 0..1.
	/// </summary>
	public float getTimeForCoins(){

		return Mathf.Clamp01((Time.realtimeSinceStartup-ini_wait_time)/Params.house_coin_time);
	}
	public void collectCoins(){
		b_coins_rewards_ready = false;
	}
}
