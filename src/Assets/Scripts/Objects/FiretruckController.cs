/*
 * Runs the fire truck while a driver occupies it. While enabled, it listens to the car's occupied
 * and vacated events and to the fire focus start and end events, storing the results in two flags.
 * On each LateUpdate while the truck is enabled, the seated driver is pinned to take_null and
 * turned toward the truck. When a fire exists and a nearest focus is found, the siren plays.
 * Within 15 units, the hose aims at the focus, the driver faces it and the fire is put out.
 */
using UnityEngine;

public class FiretruckController : MonoBehaviour {
	public FirehoseController Firehose;
	public FireFocusController Firefocus;
	public carController car_controller;
	public Transform take_null;
	private Transform Fire;
	public bool Firetruck_enabled = false;
	private bool b_fire_exists = false;

	void Start() {
		// The hose starts hidden. Only LateUpdate shows it, when a focus is in range.
		Firehose.gameObject.SetActive(false);
	}

	void OnEnable() {
		car_controller.OnOccuppied += new carController.OnOcuppiedAction(this.enableFiretruck);
		car_controller.OnVacated += new carController.OnVacatedAction(this.disableFiretruck);
		Firefocus.OnStartFire += new FireFocusController.OnStartFireAction(this.getFireWarning);
		Firefocus.OnEndFire += new FireFocusController.OnEndFireAction(this.FireEnded);
	}
	void OnDisable() {
		// These lines mirror OnEnable. Removing a freshly created delegate works because delegates
		// to the same method and target compare equal.
		car_controller.OnOccuppied -= new carController.OnOcuppiedAction(this.enableFiretruck);
		car_controller.OnVacated -= new carController.OnVacatedAction(this.disableFiretruck);
		Firefocus.OnStartFire -= new FireFocusController.OnStartFireAction(this.getFireWarning);
		Firefocus.OnEndFire -= new FireFocusController.OnEndFireAction(this.FireEnded);
	}
	private void enableFiretruck() {
		car_controller.drivers[car_controller.seat].SetActive(true);
		car_controller.drivers[car_controller.seat].GetComponent<AgentController>().stopAgent(false);
		Firetruck_enabled = true;
	}
	private void disableFiretruck() {
		Firehose.gameObject.SetActive(false);
		Firetruck_enabled = false;
	}

	private void getFireWarning() {
		b_fire_exists = true;
	}
	private void FireEnded() {
		b_fire_exists = false;
	}

	void LateUpdate() {
		if (Firetruck_enabled) {
			car_controller.drivers[car_controller.seat].transform.position = take_null.position;
			// Slerp with Time.smoothDeltaTime*10 eases the driver toward the truck's rotation. At
			// 60 fps the factor is about 0.17 per frame.
			car_controller.drivers[car_controller.seat].transform.rotation = Quaternion.Slerp(car_controller.drivers[car_controller.seat].transform.rotation,transform.rotation,Time.smoothDeltaTime*10);
			if (b_fire_exists && Firefocus.getNearestFocus(transform.position) != null) {
				if (!SoundManagerActivity.getInstance().IsPlayingSound(SoundManagerActivity.fire_siren)) {
					SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.fire_siren, 0, false, 1f);
				}
				Fire = Firefocus.getNearestFocus(transform.position);
				// Beyond 15 units the hose is hidden but the siren still plays.
				if (Vector3.Distance(Fire.position,transform.position) > 15) {
					Firehose.gameObject.SetActive(false);
				}
				else { 
					Firehose.target = Fire;
					Firehose.gameObject.SetActive(true);
					Firehose.updateRotation();
					// LookAt turns the driver fully toward the fire. The previous local x and z
					// angles are then restored, so only the yaw follows the focus.
					Vector3 prev_angles = car_controller.drivers[car_controller.seat].transform.localEulerAngles;
					car_controller.drivers[car_controller.seat].transform.LookAt(Fire);
					car_controller.drivers[car_controller.seat].transform.localEulerAngles = new Vector3(prev_angles.x,car_controller.drivers[car_controller.seat].transform.localEulerAngles.y,prev_angles.z);
				}
				if (Vector3.Distance(Fire.position,transform.position) <= 15) {
					// Uses the same 15 unit threshold. FireOff is called every frame the truck is
					// in range, on the FireController of the focus's first child.
					Fire.GetChild(0).GetComponent<FireController>().FireOff();
				}
			}
			else {
				Firehose.gameObject.SetActive(false);
			}
		}
	}
}
