/*
 * Lets a player drive a vehicle by touching the ground: while a driver occupies it, holding on
 * layer 8 ground inside a fixed rectangle hands the hit point to trafficRoute as the controlled
 * target each frame. On release a press longer than 0.3 s stops the car and a short one shows the
 * touch particles. Each frame the car runs burns one fuel unit and it stops at Max_fuel_value
 * until Refuel. CarOccupe and CarVacate hide or show the driver and raise OnOccuppied or
 * OnVacated.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class carController : MonoBehaviour {

	public List<GameObject> drivers;		//personajes que pueden conducirlo
	public int seat;						//conductor actual (índice en drivers)
	public GameObject selection_base;
	public GameObject smook_particles;
	public int Max_fuel_value = 10000;
	public bool b_enabled;					//los toques en el suelo lo conducen

	trafficRoute traffic_route;
	int fuel_spent;
	bool b_block_reverse;
	bool mouse_pressed;
	float time_passed;

	public delegate void OnOcuppiedAction();
	public event OnOcuppiedAction OnOccuppied;

	public delegate void OnVacatedAction();
	public event OnVacatedAction OnVacated;

	void Awake () {
		traffic_route = GetComponent<trafficRoute> ();
	}

	// Update is called once per frame
	void LateUpdate () {
		if (b_enabled && Input.GetMouseButtonDown (0)) {
			mouse_pressed = true;
			time_passed = Time.time;
		}

		//como AgentController: se conduce hacia el punto del suelo pulsado
		if (b_enabled && mouse_pressed && fuel_spent < Max_fuel_value && !EventSystem.current.IsPointerOverGameObject ()) {
			RaycastHit[] hits;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			hits = Physics.RaycastAll (ray);

			// Any hit tagged collision_priority anywhere on the ray blocks steering for this
			// frame.
			bool prioriti_over = false;
			for (int i = 0; i < hits.Length; i++) {
				if (hits [i].collider.tag == "collision_priority") {
					prioriti_over = true;
				}
			}

			for (int i = 0; i < hits.Length; i++) {
				// Only the first ground hit in the array is used; the break leaves the loop even
				// when that point lies outside the rectangle, leaving the route unchanged.
				if (hits [i].collider.gameObject.layer == 8 && !prioriti_over) {
					UrbanActivity.getInstance().TouchCamera.mouseHit.touch_signal.transform.position = hits[i].point;
					UrbanActivity.getInstance().TouchCamera.mouseHit.touch_signal_particles.gameObject.SetActive (false);

					// Bounds are exclusive: x between 75 and 185, z between 75 and 234; a point at
					// x 200 moves the touch signal but not the car.
					if (hits [i].point.x > 75f)
					if (hits [i].point.x < 185f)
						if (hits [i].point.z > 75f)
						if (hits [i].point.z < 234f) {
								traffic_route.setRouteControlled (hits [i].point);
							}
					break;
				}
			}
		}

		if (mouse_pressed && Input.GetMouseButtonUp (0)) {
			if (Time.time - time_passed > 0.3f) {
				stopCar ();
			} else if (!EventSystem.current.IsPointerOverGameObject ()) {
				UrbanActivity.getInstance().TouchCamera.mouseHit.touch_signal_particles.gameObject.SetActive (true);
			}
			mouse_pressed = false;
		}

		//gasto de combustible, sin combustible se para
		if (traffic_route.b_car_is_running) {
			// Counts frames, not seconds: with 10000 the car stops after 10000 running frames.
			fuel_spent++;
			if (fuel_spent >= Max_fuel_value)
				stopCar ();
		}

		//remolcando no puede ir marcha atrás
		if (b_block_reverse && traffic_route.current_speed < 0)
			traffic_route.current_speed = 0;
	}

	public bool CandIDrive(GameObject character){
		return drivers.Contains (character);
	}

	public int getIdDriver(GameObject character){
		return drivers.IndexOf (character);
	}

	/// <summary>
	/// id must be a valid drivers index, as from getIdDriver; seat keeps it so CarVacate brings the
	/// same character back out.
	/// </summary>
	public void CarOccupe(int id){
		seat = id;
		//el conductor se esconde dentro
		drivers [seat].SetActive (false);
		selection_base.SetActive (true);
		smook_particles.SetActive (true);
		b_enabled = true;
		if (OnOccuppied != null)
			OnOccuppied ();
	}

	public void CarVacate(){
		b_enabled = false;
		stopCar ();
		selection_base.SetActive (false);
		smook_particles.SetActive (false);
		//el conductor sale al lado del vehículo
		drivers [seat].transform.position = transform.position - transform.right * 2f;
		drivers [seat].SetActive (true);
		if (OnVacated != null)
			OnVacated ();
	}

	public void Refuel(){
		fuel_spent = 0;
	}

	public void stopCar(){
		traffic_route.b_car_is_running = false;
		mouse_pressed = false;
		UrbanActivity.getInstance().TouchCamera.mouseHit.touch_signal_particles.gameObject.SetActive (false);
	}

	public void blockReverse(){
		b_block_reverse = true;
	}

	public void unBlockReverse(){
		b_block_reverse = false;
	}
}
