/*
 * Prompt asking the player to rate the app, decided in Start. Every start increments and saves
 * ini_game_count, and the prompt appears when the count exceeds 5, tutorial4 is recorded as "1"
 * and App_rated is 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RateGUI : Gui {

	public Text rate_msg;
	public Text yes_text;
	public Text later_text;
	public Text never_text;
	public int rate_value;
	public int ini_game_count;

	public override void show()
	{
		base.show();
		LocalizeTexts();
	}

	void LocalizeTexts()
	{
		rate_msg.text = Language.Get("rate_app","General");
		yes_text.text = Language.Get("yes","General");
		later_text.text = Language.Get("later","General");
		never_text.text = Language.Get("never","General");
	}
	
	public override void hide()
	{
		base.hide();
	}
	
	/// <summary>
	/// Opens the store page, then records the rating through RewardUser.
	/// </summary>
	public void rateApp()
	{
		Application.OpenURL("market://details?id=com.Milaza.ChibiTown");
		StartCoroutine(RewardUser());
	}
	 
	/// <summary>
	/// App_rated is saved right away; the analytics event and hide follow one second later.
	/// </summary>
	IEnumerator RewardUser()
	{
		
		AppPlayerPrefs.recordValue("App_rated","1", AppPlayerPrefs.PARAM_TYPE.INT);
		yield return new WaitForSeconds(1f);
		
		Analytics.GetInstance().SendEvent("Rating","rate");
		hide();
	}

	public void Later()
	{
		Analytics.GetInstance().SendEvent("Rating","later");
		// Setting the count to 3 brings the prompt back on the third later start: 4, 5, then 6
		// exceeds 5.
		AppPlayerPrefs.recordValue("ini_game_count","3", AppPlayerPrefs.PARAM_TYPE.INT);
		hide();
	}
	public void Never()
	{
		AppPlayerPrefs.recordValue("App_rated","1", AppPlayerPrefs.PARAM_TYPE.INT);
		Analytics.GetInstance().SendEvent("Rating","never");
		hide();
	}
	
	public void Start()
	{
		rate_value = int.Parse(AppPlayerPrefs.getValue("App_rated",AppPlayerPrefs.PARAM_TYPE.INT));
		ini_game_count = int.Parse(AppPlayerPrefs.getValue("ini_game_count",AppPlayerPrefs.PARAM_TYPE.INT));
		ini_game_count++;
		AppPlayerPrefs.recordValue("ini_game_count",ini_game_count.ToString(), AppPlayerPrefs.PARAM_TYPE.INT);
		if(ini_game_count>5 && AppPlayerPrefs.getValue("tutorial4",AppPlayerPrefs.PARAM_TYPE.BOOL)=="1" && rate_value==0)
			show();
		else
			hide();
	}
}
