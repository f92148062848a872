/*
 * Settings panel for language and music: show localizes the labels, marks the current language and
 * sets the music toggle from the stored preference, while changeLanguage and optionsChangeMusic
 * apply a choice and refresh or save it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsGUI : Gui {

	public Text title_text;
	public Text language_text;
	public Text music_text;
	public Text reset_app;
	public GameObject en_enable;
	public GameObject es_enable;
	public GameObject ca_enable;
	public GameObject toogle_music;
	
	public override void show()
	{
		base.show();
		LocalizeTexts();
		showSeletecLanguage();
		
		// A stored 0 means muted; any other number turns the toggle on.
		if(int.Parse(AppPlayerPrefs.getValue("music", AppPlayerPrefs.PARAM_TYPE.INT))==0)
			toogle_music.GetComponent<Toggle>().isOn = false;
		else
			toogle_music.GetComponent<Toggle>().isOn = true;
	}
	
	void LocalizeTexts()
	{
		title_text.text = Language.Get("options","General").ToUpper();
		language_text.text = Language.Get("language","General");
		music_text.text = Language.Get("music","General");
		reset_app.text = Language.Get("reset_app","General");
	}
	
	public override void hide()
	{
		base.hide();
	}

	public void changeLanguage(string lang)
	{
		AppPlayerPrefs.language=lang;
		showSeletecLanguage();
		LocalizeTexts();
	}
	/// <summary>
	/// A code other than EN, ES or CA leaves all three marks as they were.
	/// </summary>
	public void showSeletecLanguage()
	{
		if(AppPlayerPrefs.language == "EN")
		{
			en_enable.SetActive(true);
			es_enable.SetActive(false);
			ca_enable.SetActive(false);
		}
		else if(AppPlayerPrefs.language == "ES")
		{
			en_enable.SetActive(false);
			es_enable.SetActive(true);
			ca_enable.SetActive(false);
		}
		else if(AppPlayerPrefs.language == "CA")
		{
			en_enable.SetActive(false);
			es_enable.SetActive(false);
			ca_enable.SetActive(true);
		}
	}
	
	/// <summary>
	/// The toggle value is the opposite of mute and is saved as "1" or "0" for show to read back.
	/// </summary>
	public void optionsChangeMusic(bool value)
	{
		SoundManagerActivity.getInstance().Mute(!value);
		string v = "0";
		if(value)
			v = "1";
		AppPlayerPrefs.recordValue("music",v, AppPlayerPrefs.PARAM_TYPE.INT);
	}
	
	
	public void Start()
	{
		hide();
	}
}
