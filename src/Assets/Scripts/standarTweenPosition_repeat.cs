/*
 * Slides a RectTransform horizontally from distanceX left of its anchored position back to it with
 * LeanTween, starting on enable when b_start_on_enable is set.
 */
using UnityEngine;
using System.Collections;
public class standarTweenPosition_repeat : MonoBehaviour {
	private float dest_point;


	public float delay ;
	public float time = 1;
	public LeanTweenType tween_anim = LeanTweenType.easeInCubic;
	public LeanTweenType lean_tween_type = LeanTweenType.once;
	
	public bool b_start_on_enable= true ;
	public float distanceY = 200;
	
	private Vector2 anchored_position;
	public float distanceX = 100;

	public int repeat = 1;

	// Use this for initialization
	void Awake () {
		anchored_position = GetComponent<RectTransform>().anchoredPosition;
	}
	
	void OnEnable() {
		if(b_start_on_enable == true)
			iniAnim();
	}

	public void iniAnim(){
		if(LeanTween.isTweening(gameObject) == false){
			gameObject.SetActive(true);
			
			Hashtable hash = new Hashtable ();
			hash.Add ("ease", tween_anim);
			hash.Add ("delay", delay);
			hash.Add ("loopType", lean_tween_type);
			// The repeat key is passed only when repeat differs from 1; otherwise LeanTween's own
			// default applies.
			if(repeat != 1)hash.Add ("repeat", repeat);

			// Unlike standarTweenPosition, this uses time as given, with no extra 1.2 seconds, and
			// leaves Y unchanged.
			LeanTween.value(gameObject, setPositionX, anchored_position.x -distanceX, anchored_position.x, time, hash);
		}
	}

	void setPositionX(float val ){
		gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(val, GetComponent<RectTransform>().anchoredPosition.y);
	}
	
}
