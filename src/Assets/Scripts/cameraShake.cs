/*
 * Shakes the camera: position and rotation are jittered around their starting values while the
 * intensity falls from 0.05 by 0.0005 per frame, for about 100 frames. The character GUI is
 * blocked throughout, and the mission GUI appears when the shake ends.
 */
using UnityEngine;
using System.Collections;

public class cameraShake : MonoBehaviour {

	Vector3 originPosition;
	Quaternion originRotation;
	float shake_decay;
	float shake_intensity;
	public CharacterGUI character_GUI;

	void Update () {
	}

	public void Shake(){
		originPosition = transform.position;
		originRotation = transform.rotation;
		shake_intensity = .05f;
		shake_decay = 0.0005f;
		SoundManagerActivity.getInstance(). PlaySound (SoundManagerActivity.quake, 0, false, 10);
		StartCoroutine (startShake ());
	}
	IEnumerator startShake ()
	{
		character_GUI.b_blocked = true;
		while (shake_intensity > 0)
		{
			transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
			// The jitter is added straight to the raw quaternion components, scaled by 0.2 of the
			// current intensity.
			transform.rotation = new Quaternion(
				originRotation.x + Random.Range (-shake_intensity, shake_intensity) * .2f,
				originRotation.y + Random.Range (-shake_intensity, shake_intensity) * .2f,
				originRotation.z + Random.Range (-shake_intensity, shake_intensity) * .2f,
				originRotation.w + Random.Range (-shake_intensity, shake_intensity) * .2f);
			shake_intensity -= shake_decay;
			yield return new WaitForEndOfFrame ();
		}
		EventsActivity.getInstance().showMissionGUI ();
		character_GUI.b_blocked = false;
	}

}
