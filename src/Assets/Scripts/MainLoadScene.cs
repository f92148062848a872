/*
 * Shows the loading screen. Awake sets the frame-rate, touch and sleep options and wipes stored
 * data while tutorial1 is unfinished. Start marks the loading scene as passed, then LoadScene adds
 * "Cities_demo" asynchronously while printing its percentage. When loading ends, the title fades
 * out and this object is deactivated.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MainLoadScene : MonoBehaviour {
	private int progress = 0;
	public Text loading_text;
	public GameObject MainTitle_GO;
	public GameObject Title_GUI;
	public GameObject background;

	void Awake()
	{
        Application.targetFrameRate = 30;
        Input.simulateMouseWithTouches = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if(AppPlayerPrefs.getValue("tutorial1", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0")
            deleteData();
	}

	/// <summary>
	/// Works the same as Main.deleteData: after DeleteAll, id_user and first_session_send are
	/// written back if a first session had been sent.
	/// </summary>
	public void deleteData()
	{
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

	// Use this for initialization
	void Start () 
	{
		AppPlayerPrefs.checkFirstInit();
		// Main.Awake reads this flag so it does not repeat the settings from Awake here.
		AppPlayerPrefs.recordValue("b_pass_loading_scene","1",AppPlayerPrefs.PARAM_TYPE.INT);

		DontDestroyOnLoad (MainTitle_GO);
		
		SoundManagerActivity.getInstance().init();

		if(int.Parse(AppPlayerPrefs.getValue("music", AppPlayerPrefs.PARAM_TYPE.INT)) == 1)
			SoundManagerActivity.getInstance().PlayMusic(SoundManagerActivity.title, 0f, false, 1f);

		StartCoroutine(LoadScene());
	}
	
	IEnumerator LoadScene()
	{
		loading_text.text = Language.Get("loading","General") + " 0%";

		// Waiting one frame lets the 0% text appear before the load begins.
		yield return new WaitForEndOfFrame();

		AsyncOperation async = Application.LoadLevelAdditiveAsync("Cities_demo");
		
		while(!async.isDone){
			yield return new WaitForEndOfFrame();
			// The cast truncates, so a progress of 0.456 shows as 45%.
			progress = (int)Mathf.Clamp(async.progress * 100,0,100);
			
			loading_text.text = Language.Get("loading","General") + " " + progress.ToString() + "%";
		}
		
		OnLevelLoaded();
	}

	void OnLevelLoaded()
	{
		loading_text.text = Language.Get("loading","General") + " 100%";

		LeanTween.value(MainTitle_GO, setBackgroundAlpha, 1f, 0f, 1f);
	}

	void setBackgroundAlpha(float val)
	{
		MainTitle_GO.GetComponent<CanvasGroup>().alpha = val;
		
		// The tween takes alpha from 1 to 0 over one second, and this object turns off only when
		// the callback receives exactly 0.
		if(val == 0)
		{
			this.gameObject.SetActive(false);
		}
	}
}
