using UnityEngine;
using UnityEngine.Advertisements;
using Soomla.Store;

public class AdsManager : MonoBehaviour
{
	public GameObject ads_panel;
	int coins_goal = 600;

	void Start()
	{
		ads_panel.SetActive(false);
	}

	//Oferta de ver un anuncio a cambio de monedas
	public void ShowGUI()
	{
		ads_panel.SetActive(true);
	}

	public void HideGUI()
	{
		ads_panel.SetActive(false);
	}

	public void ShowAd()
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show("rewardedVideo", options);
		HideGUI();
	}

	//Solo un anuncio visto entero completa las monedas hasta 600
	void HandleShowResult(ShowResult result)
	{
		int coins = StoreInventory.GetItemBalance("Coins");
		if (result == ShowResult.Finished && coins < coins_goal)
			EventsActivity.getInstance().Main_GUI.increaseStat("coins", coins_goal - coins, 0);
	}
}
