/*
 * Boots the city scene. Awake repeats the frame-rate, touch and sleep settings when the
 * loading-scene flag reads "0". Start initializes the activity singletons and the store, reports
 * the session to the web service and shows a pulsing promo. WaitforStart finishes setup one second
 * later by opening the main GUI and starting the ambience. AppPlayerPrefs values steer several
 * branches: tutorial1 empties the coins, tutorial4 controls the promo and the rewards, and
 * first_session_send picks the session call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store.Asset;

public class Main : MonoBehaviour
{
    public bool game_started = false;
    
    public RewardsGUI rewards_GUI;

    public Sprite[] promo_sprites;

    public Image promo_image;

    private int id_promo;
    private bool app_loaded = false;
    
    void Awake()
    {
		// MainLoadScene applies these same settings in its Awake and then records "1", so this
		// block only runs when the scene starts while the flag still reads "0".
		if(AppPlayerPrefs.getValue("b_pass_loading_scene", AppPlayerPrefs.PARAM_TYPE.INT) == "0")
		{
        	Application.targetFrameRate = 30;
        	Input.simulateMouseWithTouches = true;
        	Screen.sleepTimeout = SleepTimeout.NeverSleep;

			AppPlayerPrefs.recordValue("b_pass_loading_scene","0",AppPlayerPrefs.PARAM_TYPE.INT);
		}	

		SoundManagerActivity.getInstance().init();
    }

    void Start() 
    {
        CompassActivity.getInstance().init();
        RaceActivity.getInstance().finish();
        UrbanActivity.getInstance().init();
        ObjectsActivity.getInstance().init();
        TemplatesActivity.getInstance().init();
        CameraUtilsActivity.getInstance().init();
        
        SoomlaStore.Initialize(new AssetStore());

		// No field is needed, because the constructor subscribes the handler's methods to the
		// static StoreEvents, which keeps it reachable.
		StoreEventHandler seh = new StoreEventHandler();
		// Until tutorial1 is done, the whole coin balance is taken away, so the tutorial starts
		// with zero coins.
		if(AppPlayerPrefs.getValue("tutorial1", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0")
			StoreInventory.TakeItem("Coins", StoreInventory.GetItemBalance("Coins"));

		Analytics.GetInstance().SendScreen("Start game");
		if(AppPlayerPrefs.getValue("first_session_send", AppPlayerPrefs.PARAM_TYPE.STRING) != "true")
		{
            this.GetComponent<WebServices>().sendWebService(WebServices.WS_TYPE.FIRST_SESSION, 0);
		}else
		{
            this.GetComponent<WebServices>().sendWebService(WebServices.WS_TYPE.NEXT_SESSION, 0);
		}

		StartCoroutine(WaitforStart());

        // The int overload excludes its maximum, so id_promo is 0 or 1; promo_sprites needs two
        // entries, and GoToMilazaAvatar uses the same index to pick the store page.
        id_promo = UnityEngine.Random.Range(0,2);
		promo_image.sprite = promo_sprites[id_promo];
		// Twelve half-second loops last six seconds, which matches the delay in disablePromo.
		LeanTween.scale(promo_image.gameObject,new Vector2(1.1f,1.1f),0.5f).setLoopPingPong().setLoopCount(12);
		StartCoroutine(disablePromo());

		if(AppPlayerPrefs.getValue("tutorial4", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0")
			promo_image.gameObject.SetActive(false);
    }

	IEnumerator disablePromo()
	{
		yield return new WaitForSeconds(6.0f);
		promo_image.gameObject.SetActive(false);
	}

	IEnumerator WaitforStart()
	{
	    yield return new WaitForSeconds(1.0f);
	    game_started = true;

	    EventsActivity.getInstance().init();
	    EventsActivity.getInstance().Main_GUI.show();
		HelperActivity.getInstance().init();

		// int.Parse throws if the stored value isn't numeric; the mute is set before the loops
		// below start.
		if(int.Parse(AppPlayerPrefs.getValue("music", AppPlayerPrefs.PARAM_TYPE.INT)) == 0)
		{
			SoundManagerActivity.getInstance().Mute(true);
		}	

		SoundManagerActivity.getInstance().PlayMusic(SoundManagerActivity.ambience, 3f, true, 0.6f);
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.city_ambience, 1f, true, 0.3f);

        if(AppPlayerPrefs.getValue("tutorial4", AppPlayerPrefs.PARAM_TYPE.BOOL) == "1")
        {
		    rewards_GUI.show();
        }	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape)) 
			Application.Quit();
	}

	public void GoToMilazaAvatar()
	{
		// app_loaded lets only the first tap open a store page and send the analytics event.
		if(!app_loaded)
		{
		    app_loaded = true;

	        if(id_promo == 0)
			{
				Application.OpenURL ("market://details?id=air.iwantaxiibigold");
				Analytics.GetInstance().SendEvent("Promo","Go-avatar");
			}else
			{
				Application.OpenURL ("market://details?id=com.Milaza.Prince");
				Analytics.GetInstance().SendEvent("Promo","Deiland");
			}

			promo_image.gameObject.SetActive(false);
		}	
	}

   	public void deleteData()
    {
		// Only id_user and first_session_send survive DeleteAll; if no first session was sent,
		// last_user_id stays 0 and nothing is restored, and a non-numeric stored id makes
		// long.Parse throw.
		long last_user_id = 0;

		if(AppPlayerPrefs.getValue("first_session_send", AppPlayerPrefs.PARAM_TYPE.STRING) == "true")
			last_user_id = long.Parse(AppPlayerPrefs.getValue("id_user", AppPlayerPrefs.PARAM_TYPE.STRING));
		
		PlayerPrefs.DeleteAll();

		if(last_user_id != 0)
		{
			AppPlayerPrefs.recordValue("id_user",last_user_id.ToString(),AppPlayerPrefs.PARAM_TYPE.STRING);
			AppPlayerPrefs.recordValue("first_session_send","true",AppPlayerPrefs.PARAM_TYPE.STRING);
		}
    }

    public void reset()
    {
        deleteData();
        Application.Quit();
    }
}
