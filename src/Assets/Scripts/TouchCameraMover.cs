/*
 * Moves the camera rig in three modes. In FREE and HIGHT, a finger drag sets a target point that
 * the rig eases toward, clamped to fixed map bounds. In FOLLOW, the rig eases toward
 * `mouseHit.selected` plus a fixed offset, so a selection must exist in that mode. `changeMode`
 * switches between modes: it shifts and rotates the rig for the HIGHT view, eases the field of
 * view, toggles fog and hides some layers while in HIGHT. The mask saved on entering HIGHT is
 * restored on returning to FREE.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System;

public class TouchCameraMover : MonoBehaviour {
	Vector2 ScrollTouchOrigin;
	Vector2 dest_position;

	/// <summary>
	/// Finger id of the touch that drives panning; -1 means no finger is panning.
	/// </summary>
	int ScrollTouchID = -1;
	float cam_speed = 2f;

	public enum CAM_MODE {FREE, FOLLOW, HIGHT};
	public CAM_MODE camera_mode;

	public MouseHitTarget mouseHit;
	public Transform hight_transform;

	Vector3 ini_rotation;

	Vector3 offset = new Vector3(-10f,24f,35f);
	Vector3 offset_position = new Vector3 ();

	TransformData ini_transform;

	public int oldMask;

	bool b_enable_camera_mov;

	void Start () {
		dest_position = new Vector2 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.z);
		mouseHit = gameObject.GetComponent<MouseHitTarget>();
		camera_mode = CAM_MODE.FREE;

		ini_rotation = new Vector3(0,347,5);
		ini_transform = TransformUtils.Clone (transform);
		// Offset from the rig to `hight_transform`, added on entering HIGHT and subtracted on
		// leaving it.
		offset_position = hight_transform.position - transform.position;
		oldMask = Camera.main.cullingMask;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (camera_mode != CAM_MODE.FOLLOW) {
			if (Input.GetMouseButtonDown (0)) {
				b_enable_camera_mov = true;
			}

			if (b_enable_camera_mov) {
				Vector3 pos = gameObject.transform.localPosition;
				Vector2 dest = new Vector2 (pos.x, pos.z);
				foreach (Touch t in Input.touches) {
					if (!EventSystem.current.IsPointerOverGameObject (t.fingerId)) {
						if (t.phase == TouchPhase.Began) {
							if (ScrollTouchID == -1) {
								ScrollTouchID = t.fingerId;
								ScrollTouchOrigin = t.position;
							}
						}

						if (t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended)
							ScrollTouchID = -1;

						if (t.phase == TouchPhase.Moved) {
							if (t.fingerId == ScrollTouchID) {
								// The drag delta is scaled by 1024/Screen.width*3. For example, on
								// a 2048-px-wide screen a 10-px move shifts the target by
								// 10*1024/2048*3 = 15 units.
								dest_position.x = pos.x + (t.deltaPosition.x) * 1024f / Screen.width*3f;
								dest_position.y = pos.z + (t.deltaPosition.y) * 1024f / Screen.width*3f;
							}
						}
					}
				}

				cam_speed = 2f;
				if (camera_mode == CAM_MODE.HIGHT)
					cam_speed *= 3f;
				// Each frame closes the fraction `deltaTime*cam_speed` of the gap. At 60 fps and
				// speed 2 that is about 3.3%, and three times that in HIGHT.
				dest.x = Mathf.Lerp (pos.x, dest_position.x, Time.deltaTime * cam_speed);
				dest.y = Mathf.Lerp (pos.z, dest_position.y, Time.deltaTime * cam_speed);
				

				//Limites horizontales
				if (dest.x < 70f)
					dest.x = 70f;
				// x is clamped to 70–167 in both modes; z uses 111–206 in HIGHT and 131–256
				// otherwise.
				if (dest.x > 167f)
					dest.x = 167f;

				//Limites verticales
				if (camera_mode == CAM_MODE.HIGHT) {
					if (dest.y < 111f)
						dest.y = 111f;
					if (dest.y > 206f)
						dest.y = 206f;
				} else {
					if (dest.y < 131f)
						dest.y = 131f;
					if (dest.y > 256f)
						dest.y = 256f;
				}
				
				gameObject.transform.localPosition = new Vector3 (dest.x, pos.y, dest.y);
				// Panning stops only after the button is released and both axes are within 0.1 of
				// the target.
				if (!Input.GetMouseButton (0) && Math.Abs(dest.x-dest_position.x)<0.1f && Math.Abs(dest.y-dest_position.y)<0.1f)
					b_enable_camera_mov = false;
				
			}
		}

		if (camera_mode == CAM_MODE.FOLLOW) {
			// Moves 10% of the remaining distance each frame toward the selection plus `offset`.
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, mouseHit.selected.transform.position + offset,0.1f);
		}

	}

	public void AimCameraTo(Vector3 object_position){
		if (camera_mode == CAM_MODE.HIGHT)
			changeMode (CAM_MODE.FREE);
			
		// Leaves HIGHT first so the fixed offset is applied from the normal rig position, then
		// clears all selections.
		gameObject.transform.position = object_position + offset;
		mouseHit.goOutsideCar ();
		mouseHit.deselectAll ();
		AgentsManager.DeselectAll();
	}


	public void toggleMode(){
		if (camera_mode == CAM_MODE.FREE || camera_mode == CAM_MODE.FOLLOW)
			changeMode (CAM_MODE.HIGHT);
		else if (camera_mode == CAM_MODE.HIGHT)
			changeMode (CAM_MODE.FREE);
	}

	public void changeMode(CAM_MODE mode){
		
		// Cancels any running field-of-view change, so only the latest mode's target is pursued.
		StopAllCoroutines ();

		if (mode == CAM_MODE.FOLLOW) {
			StartCoroutine(changeFieldOfView (21f));
		}

		if (mode == CAM_MODE.FREE) {
			if (camera_mode == CAM_MODE.HIGHT) {
				// Undoes the HIGHT shift and rotation only when actually coming from HIGHT.
				transform.position = transform.position - offset_position;
				transform.rotation = ini_transform.rotation;
				Camera.main.gameObject.transform.localEulerAngles = ini_rotation;
			}
			
			dest_position = new Vector2 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.z);
			StartCoroutine(changeFieldOfView (27f));
			RenderSettings.fog = true;

			Camera.main.cullingMask = oldMask;
		}

		if (mode == CAM_MODE.HIGHT) {
			
			transform.rotation = hight_transform.transform.rotation;
			transform.position = transform.position + offset_position;
			Camera.main.transform.localRotation = new Quaternion (0, 0, 0, 0);
			dest_position = new Vector2 (gameObject.transform.position.x, gameObject.transform.position.z);
			RenderSettings.fog = false;

			// Saves the current mask before removing the layers so that FREE can restore it;
			// entering HIGHT twice in a row would overwrite the saved mask with the reduced one.
			oldMask = Camera.main.cullingMask;
			Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer ("agent"));
			Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer ("dynamic obstacle"));
			Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer ("hide obstacle"));
			Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer ("UI"));
		}

		camera_mode = mode;
	}
	
	public IEnumerator changeFieldOfView(float fov){
		while (true) {
			yield return new WaitForEndOfFrame ();
			// Eases by `deltaTime*10` each frame and stops only when the value equals the target
			// exactly, or when `changeMode` stops it.
			Camera.main.fieldOfView = Mathf.Lerp (Camera.main.fieldOfView, fov, Time.deltaTime*10);
			if (Camera.main.fieldOfView == fov)
				break;
		}
	}
}
