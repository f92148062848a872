/*
 * Drives the main HUD: coin, population, appeal and cleanning readouts, the start-mission button
 * and short loss popups. Coins live in the Soomla store inventory and the other stats in
 * PlayerPrefs. increaseStat and decreaseStat write the new value at once but redraw through a
 * coroutine after an optional delay, and UpdateValues reads both stores back into the widgets.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Soomla.Store;

public class MainGUI : Gui {

	public GameObject coins_text;
	public GameObject cleanning_text;
	public GameObject population_text;
	public GameObject countdown_text;
	public GameObject coundown;
	public stateBar appeal_bar;
	public stateBar cleanning_bar;
	public GameObject start_mission_btn;
	public GameObject add_coins_btn;
	TweenScaleAnimation add_coins_anim;
	
	public StatsTweenAnimation appeal_down;
	public StatsTweenAnimation coins_down;
	
	public GameObject character_finder;
	public GameObject collector_houses;
	public UrbanGUI urban_GUI;
	
	public Image appeal_icon;
	Sprite sad;
	Sprite happy;
	Sprite normal;
	
	public RectTransform arrow;
	public Text distance;
	
	void Start()
	{
		sad = Resources.Load<Sprite>("icons/sad");
		happy = Resources.Load<Sprite>("icons/happy");
		normal = Resources.Load<Sprite>("icons/normal");
		add_coins_anim = add_coins_btn.GetComponent<TweenScaleAnimation>();
		hideCoundDown();
		start_mission_btn.SetActive(false);
		character_finder.SetActive(false);
		collector_houses.SetActive(false);
		hide();
	}

	/// <summary>
	/// Each opening closes the submenu, popups and finder panels, refreshes values and hides the
	/// compass; the mission button is only hidden here, when there is no event or the first one has
	/// not started.
	/// </summary>
	public override void show()
	{
		base.show();
		hideCoundDown();
		urban_GUI.submenu.SetActive(false);
		appeal_down.gameObject.SetActive(false);
		coins_down.gameObject.SetActive(false);
		collector_houses.SetActive(false);
		character_finder.SetActive(false);
		UpdateValues();
		CompassActivity.getInstance().hideCompass();
		if(EventsActivity.getInstance().current_events.Count==0||EventsActivity.getInstance().current_events[0].state==GameEvent.EVENT_STATE.NOT_STARTED)
			start_mission_btn.SetActive(false);
		if(AppPlayerPrefs.getValue("tutorial4",AppPlayerPrefs.PARAM_TYPE.BOOL)=="0")
			add_coins_btn.SetActive(false);
		localizateText();
	}
	
	void localizateText()
	{
		start_mission_btn.transform.FindChildByName("start_mission_text").GetComponent<Text>().text = Language.Get("mission","General").ToUpper()+"!";
	}
	
	/// <summary>
	/// Does nothing while the HUD is inactive, since a coroutine cannot start on an inactive
	/// object. Non-coin stats are clamped to 0 through Params.getMax, so with a maximum of 100,
	/// 95+10 stores 100.
	/// </summary>
	public void increaseStat(string stat_name, int value, float wait_time = 0)
	{
		if(this.gameObject.activeSelf)
		{
			if(stat_name=="coins")
				StoreInventory.GiveItem("Coins", value);
			else
				PlayerPrefs.SetInt(stat_name, Mathf.Clamp(PlayerPrefs.GetInt(stat_name)+value,0,Params.getMax(stat_name) ));
			StartCoroutine(increaseStatWait(stat_name, value, wait_time));
		}
	}
	
	/// <summary>
	/// Same clamping as increaseStat; a coin loss plays its sound at once while the popup waits for
	/// wait_time.
	/// </summary>
	public void decreaseStat(string stat_name, int value, float wait_time = 0)
	{
		if(this.gameObject.activeSelf)
		{
			if(stat_name=="coins")
				StoreInventory.TakeItem("Coins", value);
			else
				PlayerPrefs.SetInt(stat_name, Mathf.Clamp(PlayerPrefs.GetInt(stat_name)-value,0,Params.getMax(stat_name) ));
		
			StartCoroutine(decreaseStatWait(stat_name, value, wait_time));
			if(stat_name=="coins")
				SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.money_loss, 0, false);
		}
	}
	
	IEnumerator increaseStatWait(string stat_name, int value, float wait_time)
	{
		yield return new WaitForSeconds(wait_time);
		UpdateValues();
	}
	
	/// <summary>
	/// Only appeal and coins have a popup; other stats just redraw.
	/// </summary>
	IEnumerator decreaseStatWait(string stat_name, int value, float wait_time)
	{
		yield return new WaitForSeconds(wait_time);

		if(stat_name=="appeal")
		{
			appeal_down.text.GetComponent<Text>().text = "-"+value.ToString();
			appeal_down.iniAnim(value);
		}
		else if(stat_name=="coins")
		{
			coins_down.text.GetComponent<Text>().text = "-"+value.ToString();
			coins_down.iniAnim(value);
		}
		UpdateValues();
	}
	
	public void showCountDown()
	{
		coundown.SetActive(true);
	}
	public void hideCoundDown()
	{
		coundown.SetActive(false);
	}
	
	public void startMission()
	{
		EventsActivity.getInstance().EventsSecuence();
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.click, 0, false);
		start_mission_btn.SetActive(false);
	}
	
	public void UpdateValues()
	{
		coins_text.GetComponent<Text>().text = StoreInventory.GetItemBalance("Coins") + "";
		population_text.GetComponent<Text>().text = PlayerPrefs.GetInt("population").ToString();
		// Turning the visible add-coins button off and on re-runs its components' OnDisable and
		// OnEnable whenever coins are at or below 150.
		if(add_coins_btn.activeSelf && StoreInventory.GetItemBalance("Coins")<=150)
		{
			add_coins_btn.SetActive(false);
			add_coins_btn.SetActive(true);
		}
		
		// Stats are divided by 20 with integer division, so appeal 75 gives bar value 3.
		appeal_bar.setValue(PlayerPrefs.GetInt("appeal")/20);
		cleanning_bar.setValue(PlayerPrefs.GetInt("cleanning")/20);
		
		// Appeal below 30 is sad, 30 to 69 normal, 70 and up happy.
		if(PlayerPrefs.GetInt("appeal")<30)
		{
			appeal_icon.sprite = sad;
			appeal_icon.color = new Color32(255, 105, 105,255);
		}
		else if(PlayerPrefs.GetInt("appeal")<70)
		{
			appeal_icon.sprite = normal;
			appeal_icon.color = new Color32(53, 239, 255,255);
		}
		else
		{
			appeal_icon.sprite = happy;
			appeal_icon.color = new Color32(105, 255, 143,255);
		}
		
	}
}
