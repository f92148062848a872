/*
 * Resets the object's rotation every frame to the rotation it had at Start.
 */
using UnityEngine;

public class LookToCamera : MonoBehaviour {
	Quaternion ini_rotation;

	void Start () {
		ini_rotation = transform.rotation;
	}

	void Update () {
		if(transform.rotation != ini_rotation)
			transform.rotation = ini_rotation;
	}
}
