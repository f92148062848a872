/*
 * Flies a UI object in two legs. The first leg starts at the panel origin or over a given world
 * point and rises by a random amount. ContinueAnim then flies it to dest, and DestroyMe pulses
 * dest's TweenScaleAnimation and destroys this object. iniAnim returns false and does nothing
 * while a tween on the object is running.
 */
using UnityEngine;
using System.Collections;

public class TweenPositionAnimation : MonoBehaviour {

	public float time = 1f;
	public LeanTweenType tween_anim = LeanTweenType.easeInCubic;
	public LeanTweenType lean_tween_type = LeanTweenType.once;
	public Transform dest;
	private Vector3 dest_vector;
	private Vector2 anchored_position;

	void Awake () {
		anchored_position = new Vector2(0f, 0f);
	}

	public bool iniAnim (Vector3 _position = default(Vector3), bool only_secondpart = false) {
		if(LeanTween.isTweening(gameObject) == false){
			if(!only_secondpart){
				gameObject.SetActive (true);
				// A zero vector means "no position", so the world origin itself can't be used as a
				// start point.
				if(_position == default(Vector3)){
					transform.localPosition = anchored_position;
				} else {
					// Projects the world point to the screen with the main camera, then back to
					// world space through UICamera, so the object appears over that point.
					transform.position = GameObject.Find("UICamera").GetComponent<Camera>().ScreenToWorldPoint (Camera.main.WorldToScreenPoint(_position));
				}
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0f);

				// Integer Random.Range excludes its maximum: the x offset is -1 or 0, and
				// Range(1,2) is always 1, so y rises by 5.
				dest_vector = new Vector3(transform.position.x + Random.Range(0,2) - 1 , transform.position.y + 4 + Random.Range(1,2), transform.position.z);

				Hashtable args = new Hashtable();
				args.Add("ease", tween_anim);
				args.Add("onCompleteTarget", gameObject);
				// LeanTween calls ContinueAnim on this object by name when the first leg ends.
				args.Add("onComplete", "ContinueAnim");
				// Range(1,5) gives 1 to 4, so the first leg lasts 0.4 to 0.7 s.
				time = 0.3f + (Random.Range(1,5)/10f);
				LeanTween.move(gameObject, dest_vector, time, args);
			} else {
				ContinueAnim();
			}
			return true;
		} 
		return false;
	}

	private void ContinueAnim() {
		Hashtable args = new Hashtable();
		args.Add("ease", tween_anim);
		args.Add("onCompleteTarget", gameObject);
		// Delays the second leg by 0.02 to 0.08 s, and the next line lengthens it by 1/30 to 4/30
		// s.
		args.Add("delay", Random.Range(1,5)/50f);
		args.Add("onComplete", "DestroyMe");
		time += Random.Range(1,5)/30f;
		LeanTween.move(gameObject, dest.position, time, args);
	}

	private void DestroyMe () {
		// dest must carry a TweenScaleAnimation.
		dest.gameObject.GetComponent<TweenScaleAnimation>().iniAnim();
		Destroy(gameObject);
	}
}
