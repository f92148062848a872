/*
 * Lazily creates one activity that holds the camera mover, its hit target and the full-screen fade
 * group, and fades the screen to black and back on request; getInstance registers it with
 * ActivityManager and its exception list, and init and finish only set the state.
 */
using UnityEngine;
using System.Collections;

public class CameraUtilsActivity : Activity
{
	protected static CameraUtilsActivity _instance;

	public TouchCameraMover camera_mover;
	public MouseHitTarget camera_hit;
	CanvasGroup fade_group;

	public static CameraUtilsActivity getInstance()
	{
		if (_instance == null)
		{
			// AddComponent runs Awake at once, so the scene lookups are done before the instance
			// is registered.
			_instance = new GameObject("CameraUtilsActivity").gameObject.AddComponent<CameraUtilsActivity>();
			ActivityManager.getInstance().register(_instance);
			Activity.moveToActivitiesGroup(_instance);
			ActivityManager.getInstance().addActivityToExceptionList(_instance);
		}
		return _instance;
	}

	public override bool init()
	{
		if (_state == State.OPENED || _state == State.OPENING)
			return true;
		setState = State.OPENED;
		return true;
	}

	public override bool finish()
	{
		if (_state == State.CLOSED || _state == State.CLOSING)
			return true;
		setState = State.CLOSED;
		return true;
	}

	void Awake()
	{
		camera_mover = GameObject.Find("/Camera_null").GetComponent<TouchCameraMover>();
		camera_hit = camera_mover.GetComponent<MouseHitTarget>();
		fade_group = GameObject.Find("/Canvas/Fade").GetComponent<CanvasGroup>();
		fade_group.gameObject.SetActive(false);
	}

	//Fundido a negro: 0.5s hasta negro y 0.5s de vuelta
	public void Fade()
	{
		StartCoroutine(FadeBlack());
	}

	IEnumerator FadeBlack()
	{
		fade_group.gameObject.SetActive(true);
		for (float t = 0; t < 1f; t += Time.deltaTime)
		{
			// Triangle over one second: t 0 gives alpha 0, t 0.25 gives 0.5, t 0.5 gives 1, t 0.75
			// gives 0.5.
			fade_group.alpha = 1f - Mathf.Abs(1f - t * 2f);
			yield return null;
		}
		fade_group.gameObject.SetActive(false);
	}
}
