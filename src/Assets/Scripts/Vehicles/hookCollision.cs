/*
 * Lets a tow truck hook pick up either the Charge vehicle or a broken traffic car, carry it while
 * driving and drop it off. OnTriggerEnter parents the object under hook_null, shows arrows, points
 * the compass at the destination and freezes the hook animation. LateUpdate eases the object to a
 * fixed offset under the hook and makes the hook's rotation lag behind. leaveCar, called from
 * outside such as the shop entrance, rewards or repairs the object and lets the hook animate
 * again. b_car_hooked and car_hooked carry the state between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class hookCollision : MonoBehaviour {
	private bool b_car_hooked;
	public GameObject car_hooked;
	public GameObject place_arrows_shop;
	public GameObject place_arrows_gas;
	private GameObject gas_station;
	private Transform orig_transform_parent;
	public Transform restart_position;
	public GameObject hook_null;
	public GameObject hook_null_copy;
	private float prev_rotation_hooked_car = 0;
	private List<Quaternion> prev_rotations = new List<Quaternion>();
	private Quaternion prev_rotation;
	private Animation hook_animation;

	void Start () {
		hook_animation = transform.parent.GetComponent<Animation>();
		gas_station = GameObject.Find("/Scenario/Gas Station");
	}

	// Deteccio de les col·lisions en totes les físiques de scena
	void OnTriggerEnter(Collider other) {
		// Only one object can be hooked at a time. Later contacts are ignored until leaveCar
		// clears the flag.
		if (!b_car_hooked) {
			if (other.gameObject.name == "hook_collider") {
				if (other.gameObject.transform.parent.name == "Charge" || other.gameObject.transform.parent.GetComponent<trafficRoute>().car_mode == trafficRoute.CAR_MODE.BROKEN) {
					SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.hooked, 0, false, 1f);
					// posem la rotacio del ganxo a 0
					hook_null.transform.localEulerAngles = new Vector3(0,0,0);
					// fem que es camara no pugui veure la col·lisio del maleter amb les parets
					Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("collision_hooks"));
					// Keeps the camera mover's stored mask in step with the new mask, which hides
					// the collision_hooks layer.
					CameraUtilsActivity.getInstance().camera_mover.oldMask = Camera.main.cullingMask;
					if (other.gameObject.transform.parent.name == "Charge") {
						car_hooked = other.gameObject.transform.parent.gameObject;
						place_arrows_shop.SetActive(true);
					}
					else {
						// A broken car stops the tow truck, found three parents up. Its own route
						// is disabled so it no longer drives itself while carried.
						transform.parent.parent.parent.GetComponent<carController>().stopCar();
						other.gameObject.transform.parent.GetComponent<trafficRoute>().enabled = false;
						car_hooked = other.gameObject.transform.parent.gameObject;
						place_arrows_gas.SetActive(true);
					}
					// The original parent is saved so that leaveCar can return a broken car to it.
					orig_transform_parent = car_hooked.transform.parent;
					b_car_hooked = true;
					float offset = other.gameObject.transform.localPosition.z;
					car_hooked.transform.parent = hook_null.transform;

					if (other.gameObject.transform.parent.name != "Charge") {
						transform.parent.parent.parent.GetComponent<carController>().blockReverse();
						car_hooked.GetComponent<trafficRoute>().bubble.SetActive(false);
					}

					hook_animation.Stop();
					// The animation stops now, and stopAnimation disables the component at the end
					// of the frame, holding the hook still until leaveCar re-enables it.
					StartCoroutine(stopAnimation());

					hook_null_copy.transform.rotation = hook_null.transform.rotation;
					prev_rotations.Clear();
					// Ten copies of the current rotation fill the history, so LateUpdate's read of
					// index 3 has a value from the first frame.
					for (int k=0; k<10; k++) {
						prev_rotations.Add(hook_null_copy.transform.rotation);
					}

					if (car_hooked.name == "Charge") {
						CompassActivity.getInstance().useCompass(GameObject.Find("/Scenario/Shop1"),false);
						if(AppPlayerPrefs.getValue("tutorial4",AppPlayerPrefs.PARAM_TYPE.BOOL)=="0" && HelperActivity.getInstance().step==5) {
							HelperActivity.getInstance().Helper_GUI.arrow.SetActive(false);
						}
					}
					else
						CompassActivity.getInstance().useCompass(gas_station,false);
				}
			}
		}
	}

	IEnumerator stopAnimation() {
		yield return new WaitForEndOfFrame();
		hook_animation.enabled = false;
	}

	void LateUpdate() {
		// si hem enganxat un cotxe el movem cap a la seva posició
		if (b_car_hooked && transform.parent.parent.parent.GetComponent<trafficRoute>().b_car_is_running) {
			if (car_hooked.name == "Charge") {
				car_hooked.transform.localRotation = Quaternion.Lerp(car_hooked.transform.localRotation, Quaternion.Euler(new Vector3(0,0,0)), Time.smoothDeltaTime*10);
				// MoveTowards steps smoothDeltaTime*10 units, about 0.17 per frame at 60 fps,
				// toward local (0,-1.5,2).
				car_hooked.transform.localPosition = Vector3.MoveTowards(car_hooked.transform.localPosition, new Vector3(0,-1.5f,2), Time.smoothDeltaTime*10);
			}
			else {
				car_hooked.transform.localRotation = Quaternion.Lerp(car_hooked.transform.localRotation, Quaternion.Euler(new Vector3(0,180,0)), Time.smoothDeltaTime*10);
				// A broken car is turned 180 degrees and placed 0.5 plus half its vehicle_mesh box
				// depth behind the hook. For example, a depth of 4 gives z = 2.5.
				car_hooked.transform.localPosition = Vector3.MoveTowards(car_hooked.transform.localPosition, new Vector3(0,-1.5f,0.5f+car_hooked.transform.FindChildByName("vehicle_mesh").gameObject.GetComponent<BoxCollider>().size.z/2), Time.smoothDeltaTime*10);
			}
			// The list always holds 10 rotations, oldest first. Index 3 was added seven frames
			// before the newest, so hook_null lags hook_null_copy by about seven frames. This
			// gives a delayed swing.
			hook_null.transform.rotation = prev_rotations[3];
			prev_rotations.Add(hook_null_copy.transform.rotation);
			prev_rotations.RemoveAt(0);
		}
	}

	public void leaveCar() {
		if (b_car_hooked) {
			b_car_hooked = false;
			if (car_hooked.name == "Charge") {
				EventsActivity.getInstance().Main_GUI.increaseStat("coins",Params.shop_stock_coins_reward,1.8f);
				EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.MONEY,this.transform.position,1);
				car_hooked.GetComponent<ChargeController>().restoreInitValues();
				// For Charge, the event succeeds only if the first current event is MERCHANT. A
				// broken car always calls successEvent.
				if (EventsActivity.getInstance().current_events[0].type == GameEvent.EVENT_TYPE.MERCHANT) {
					EventsActivity.getInstance().successEvent();
				}
				SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.positive_action, 0, false, 1f);
				CompassActivity.getInstance().hideCompass();
				place_arrows_shop.SetActive(false);
			}
			else {
				// The repaired car goes back to its original parent at restart_position. It then
				// rejoins traffic through changeRoute(1,6), and the tow truck may reverse again.
				car_hooked.transform.parent = orig_transform_parent;
				car_hooked.transform.position = restart_position.position;
				car_hooked.transform.rotation = restart_position.rotation;
				trafficRoute route_script = car_hooked.GetComponent<trafficRoute>();
				car_hooked.GetComponent<trafficRoute>().repairCar();
				route_script.enabled = true;
				route_script.route = 1;
				route_script.changeRoute(1,6);
				transform.parent.parent.parent.GetComponent<carController>().unBlockReverse();
				EventsActivity.getInstance().successEvent();
				place_arrows_gas.SetActive(false);
			}
			car_hooked = null;
			// With the component enabled again, hookController replays the hook animation whenever
			// it is not playing.
			hook_animation.enabled = true;
		}
	}
}
