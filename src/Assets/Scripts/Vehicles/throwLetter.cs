/*
 * Flies a UI image from the screen point of one world transform to the screen point of another,
 * then hides itself. iniAnim places the object at the origin, keeps the image invisible for 0.5 s
 * and starts a tween to the destination with the same 0.5 s delay. On completion LeanTween calls
 * DestroyMe, which only deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class throwLetter : MonoBehaviour {

	public Vector2 dest_vector;
	public float time = 0.5f;
	public LeanTweenType tween_anim = LeanTweenType.easeInCubic;

	// Use this for initialization
	public void iniAnim (Transform orig_transform, Transform dest_transform) {
		gameObject.SetActive(true);
		GetComponent<UnityEngine.UI.Image>().enabled = false;
		transform.position = Camera.main.WorldToScreenPoint(orig_transform.position);
		transform.position = new Vector3(transform.position.x,transform.position.y,0);
		dest_vector = Camera.main.WorldToScreenPoint(dest_transform.position);
		// dest_vector is a Vector2, so the z of the screen point is dropped either way.
		dest_vector = new Vector3(dest_vector.x,dest_vector.y,0);
		Hashtable htb = new Hashtable();
		htb.Add ("delay",0.5f);
		htb.Add("ease",tween_anim);
		htb.Add("onCompleteTarget",gameObject);
		htb.Add("onComplete","DestroyMe");
		StartCoroutine(showWithDelay());
		// The tween lasts time seconds, 0.5 by default, after its delay.
		LeanTween.move(gameObject,dest_vector,time,htb);
	}

	IEnumerator showWithDelay() {
		yield return new WaitForSeconds(0.5f);
		GetComponent<UnityEngine.UI.Image>().enabled = true;
	}

	void DestroyMe() {
		gameObject.SetActive(false);
	}

	void Start() {
		// Deactivates the object on its first enabled frame.
		gameObject.SetActive(false);
	}
}
