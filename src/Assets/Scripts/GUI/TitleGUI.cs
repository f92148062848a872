/*
 * Plays the title screen. Start hides the characters; 2 s later they appear, 0.2 s after that they
 * are snapped to anchor origin, and 1.5 s later the start button fades in over 0.5 s. StartGame
 * hides the button and plays a sound, then fades the characters, then the background and title,
 * and hides the panel about 2.5 s after the click. The private alpha setters are LeanTween value
 * callbacks.
 */
using UnityEngine;
using System.Collections;

public class TitleGUI : Gui {

	public GameObject Start_btn;
	public GameObject background;
	public GameObject characters;
	public GameObject title;
	public MainGUI main_GUI;
	public Main main;
	public UnityEngine.UI.Text start_text;

	void Start () {
		// Found by absolute scene path.
		main_GUI = GameObject.Find ("/Canvas/MainGUI/").GetComponent<MainGUI> ();
		characters.SetActive (false);		
		StartCoroutine (waitShowStartButton());
		start_text.text = Language.Get("start","General").ToUpper();
	}

	IEnumerator waitShowStartButton() {
		yield return new WaitForSeconds(2f);
		characters.SetActive (true);
		yield return new WaitForSeconds(0.2f);
		characters.GetComponent<RectTransform> ().anchoredPosition = new Vector2(0f, 0f);

		yield return new WaitForSeconds(1.5f);
		LeanTween.value(gameObject, setStartAlpha, 0f, 1f,  0.5f);
	}

	public override void hide () {
		base.hide ();
	}

	public void StartGame () {
		StartCoroutine (hideFade());
	}

	IEnumerator hideFade() {
		Start_btn.SetActive (false);
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.start);
		yield return new WaitForSeconds(0.5f);
		LeanTween.value(gameObject, setCharactersAlpha, 1f, 0f,  1f);
		yield return new WaitForSeconds(1.0f);
		// The background fades from 0.5, and its setter keeps it black, so only the alpha changes.
		LeanTween.value(gameObject, setBackgroundAlpha, 0.5f, 0f,  1f);
		LeanTween.value(gameObject, setTitleAlpha, 1f, 0f,  1f);
		yield return new WaitForSeconds(1.0f);

		// Called after the last 1 s fades have had time to finish.
		hide ();
	}

	private void setBackgroundAlpha(float val) {
		background.GetComponent<UnityEngine.UI.Image>().color = new Color(0f, 0f, 0f, val);
	}

	private void setCharactersAlpha(float val) {
		characters.GetComponent<CanvasGroup>().alpha = val;
	}

	private void setTitleAlpha(float val) {
		title.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, val);
	}

	private void setStartAlpha(float val) {
		Start_btn.GetComponent<CanvasGroup>().alpha = val;
	}
}
