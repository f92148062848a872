/*
 * Plays a floating stat indicator. Start hides the object and records its position; each iniAnim
 * call shows it there, moves it 6 units down over time seconds, and fades the image and text alpha
 * from 1 to 0. Calls made while a tween on the object is running are ignored.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StatsTweenAnimation : MonoBehaviour {
	public float time = 1f;
	public LeanTweenType tween_anim = LeanTweenType.easeInCubic;
	public LeanTweenType lean_tween_type = LeanTweenType.once;
	public Vector2 anchored_position;
	public Vector3 scale_vector;
	public GameObject text;

	void Start () {
		gameObject.SetActive (false);
		// The start position is captured once and set again on each run, so repeated plays start
		// from the same place.
		anchored_position = transform.position;
	}

	public void iniAnim (int value) {
		if(LeanTween.isTweening(gameObject) == false){
			
			gameObject.SetActive (true);
			transform.position = anchored_position;
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0f);

			// Despite its name, this holds the target position, 6 world units below the start.
			scale_vector = new Vector3(transform.position.x , transform.position.y -6, transform.position.z );
			// The colour is set again each run, which also restores the alpha left at 0 by the
			// last fade. An object named appeal_down is tinted red; others are white.
			if(this.name == "appeal_down"){
				GetComponent<Image>().color = new Color32(255,105,105,255);
			} else {
				GetComponent<Image>().color = new Color32(255,255,255,255);
			}

			Hashtable args = new Hashtable();
			args.Add("ease", tween_anim);
			args.Add("loopType", lean_tween_type);
			LeanTween.move(gameObject, scale_vector, time, args);
			LeanTween.value(gameObject, setSpriteAlpha, 1f, 0f,  time);
			LeanTween.value(text, setTextAlpha, 1f, 0f, time);
		}
	}

	private void setSpriteAlpha(float val) {
		GetComponent<Image>().color = new Color(GetComponent<Image>().color.r, GetComponent<Image>().color.g, GetComponent<Image>().color.b, val);
	}

	private void setTextAlpha(float val) {
		// The text colour is fixed; only its alpha follows the tween.
		text.GetComponent<Text>().color = new Color(0.95f, 0.4f, 0.4f, val);

	}
}
