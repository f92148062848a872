/*
 * Pulses an object's scale to scale_vector and back with a ping-pong tween. Awake records the
 * starting scale, and OnEnable resets to it and starts a pulse when b_enable_on_start is set.
 */
using UnityEngine;
using System.Collections;

public class TweenScaleAnimation : MonoBehaviour {

	public float time = 0.5f;
	public LeanTweenType tween_anim = LeanTweenType.easeInCubic;
	public LeanTweenType lean_tween_type = LeanTweenType.pingPong;
	public int repeat = 2;
	public Vector2 scale_vector = new Vector2(1.1f, 1.1f);
	public Vector2 ini_scale_vector;
	public float delay;
	public bool b_enable_on_start;

	public void iniAnim() {
		// Calls made while a tween on the object is running are ignored.
		if(LeanTween.isTweening(gameObject) == false){
			Hashtable args = new Hashtable();
			args.Add("ease", tween_anim);
			args.Add("loopType", lean_tween_type);
			args.Add("delay", delay);
			args.Add("onCompleteTarget", gameObject);
			if(repeat > -1){
				// Each pulse is one trip out and one back, so the count is doubled: repeat 2 gives
				// 4 loops. A negative repeat passes no count.
				args.Add("repeat", repeat*2);
			}
			LeanTween.scale (gameObject, scale_vector, time, args);

			// An object named Coin plays the coin sound each time a pulse starts.
			if(gameObject.name == "Coin"){
				SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.coin_increase);
			}
		}
	}

	void Awake() {
		ini_scale_vector = transform.localScale;
	}

	void OnEnable() {
		if(b_enable_on_start){
			// Each pulse starts from the scale recorded in Awake.
			transform.localScale = ini_scale_vector;
			iniAnim();
		}
	}
}
