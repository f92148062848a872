/*
 * Turns mouse-down clicks outside the UI into selection of characters and vehicles. A raycast
 * picks a character or vehicle. Clicking a healthy character selects it, switches the camera to
 * follow mode and shows its portrait. Clicking a drivable vehicle while a character is selected
 * starts `goInsideCar`, which waits until the character is close and then hands selection to the
 * vehicle. Clicking the selected object again leaves the car or clears the selection. `selected`
 * is shared with TouchCameraMover, which follows it in FOLLOW mode.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Linq;

public class MouseHitTarget : MonoBehaviour {
	float time_passed;
	public GameObject selected;
	TouchCameraMover touchCamera;
	public GameObject touch_signal;
	public ParticleSystem touch_signal_particles;
	public CharacterGUI character_GUI;

    void Start()
    {
		touchCamera = gameObject.GetComponent<TouchCameraMover>();
		character_GUI = GameObject.Find("/Canvas/MainGUI/Characters").GetComponent<CharacterGUI>();
		touch_signal_particles.gameObject.SetActive(false);
    }

	void LateUpdate () {
		RaycastHit selected_hit = new RaycastHit();

		if (Input.GetMouseButtonDown (0))
		if (!EventSystem.current.IsPointerOverGameObject ()) {
			// A new click outside the UI cancels any `goInsideCar` still waiting for the character
			// to arrive.
			StopAllCoroutines ();

			RaycastHit[] hits;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			hits = Physics.RaycastAll (ray);

			bool is_hit_selected = false;
			// The mask has every layer bit set except layer 9, so hits on layer 9 are ignored.
			int mask = 1 << 9;
			mask = ~mask;
			bool exists = false;
			//recorremos todos los objetos pulsados
			for (int i = 0; i < hits.Length; i++) {
                //si el objeto no está en la capa "oculto"
                if (((1 << hits [i].transform.gameObject.layer) & mask) != 0) {
					//seleccionado al personaje o vehiculo
					if (hits [i].transform.tag == "character" || hits [i].transform.tag == "vehicle") {
						exists = true;
						// Vehicle hits keep overwriting `selected_hit` in array order. A character
						// hit is kept and also ends the loop, since setting `i` to the length
						// stops it.
						selected_hit = hits [i];
						//Si es un personaje
						if (hits [i].transform.tag == "character"){
							//Si hemos pulsado directamente encima del personaje, paramos la busqueda
								i = hits.Length;
						}
					}
				}
			}

			// During tutorial3 step 8, clicks in the world are ignored.
			if (AppPlayerPrefs.getValue("tutorial3", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0" && HelperActivity.getInstance().step == 8) { }

			else if (exists) {
				// Ill characters can't be selected; vehicles can always be picked here.
				if ((selected_hit.transform.tag == "character" && selected_hit.transform.GetComponent<AgentController>().agent_state != AgentController.AGENT_STATE.ILL) || (selected_hit.transform.tag == "vehicle")){
                        //seleccionado al personaje
						if (selected_hit.transform.tag == "character")
							AgentsManager.DeselectAll ();
						
						touch_signal_particles.gameObject.SetActive (false);

						//Si el objeto no está seleccionado
						if (selected_hit.transform.gameObject != selected) {
							//Y es un peaton
							if (selected_hit.transform.gameObject.GetComponent<AgentController> ()) {
								//si no hay nadie seleccionado o hay alguien seleccionado y no es un vehiculo, seleccionamos
								if (selected == null || (selected != null && selected.tag != "vehicle")) {
									if (selected == null)
										touchCamera.changeMode (TouchCameraMover.CAM_MODE.FOLLOW);

									selected_hit.transform.gameObject.GetComponent<AgentController> ().Select ();
									selected = selected_hit.transform.gameObject;
								//Activamos la GUI del personaje
									character_GUI.showCharacter (selected.GetComponent<AgentController> ().character_mini_sprite);
								}
							} else if (selected != null && selected.tag == "character" && selected_hit.transform.parent.gameObject.GetComponent<carController> () && selected_hit.transform.parent.gameObject.GetComponent<carController> ().CandIDrive (selected)) {
							StartCoroutine (goInsideCar(selected_hit.transform.gameObject));
							}
						} else {
							// A second click on the selected object leaves the car if it is a
							// vehicle; otherwise it clears the selection.
							if (!goOutsideCar ()) {
								deselectAll ();
							}
						}
					}
            }
        }
	}

	public void followCharacter(GameObject character){
		if(selected == null)
			touchCamera.changeMode (TouchCameraMover.CAM_MODE.FOLLOW);

		character.transform.gameObject.GetComponent<AgentController> ().Select ();
		selected = character.transform.gameObject;
		character_GUI.showCharacter (selected.GetComponent<AgentController> ().character_mini_sprite);
	}

	public void deselectAll(){
		// With a vehicle selected this only exits the car, which reselects its driver; the camera
		// and GUI stay as they are.
		if(selected != null && selected.tag == "vehicle")
			goOutsideCar ();
		else{
			touchCamera.changeMode (TouchCameraMover.CAM_MODE.FREE);
			selected = null;

			character_GUI.hideCharacter ();
			AgentsManager.DeselectAll();
		}

		touch_signal_particles.gameObject.SetActive (false);
	}

	public bool goOutsideCar(){
		SoundManagerActivity.getInstance().StopSound(SoundManagerActivity.car_running, true);

		// Stopping the engine sound and advancing tutorial3 step 9 happen on every call, even when
		// no vehicle is selected.
		if (AppPlayerPrefs.getValue("tutorial3", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0" && HelperActivity.getInstance().step == 9) {
			HelperActivity.getInstance().nextMessage_tutorial3();
		}

		if (selected != null && selected.tag == "vehicle") {
			// The driver is looked up by the seat index read before `CarVacate` is called.
			int seat = selected.transform.parent.gameObject.GetComponent<carController> ().seat;
			selected.transform.parent.gameObject.GetComponent<carController> ().CarVacate ();

			selected = selected.transform.parent.gameObject.GetComponent<carController> ().drivers [seat];
			selected.GetComponent<AgentController> ().Select ();
			selected.GetComponent<AgentController> ().is_driving = false;

			return true;
		}

		return false;
	}

	IEnumerator goInsideCar(GameObject car){
		// Checked once per frame: continues only when the character is within 4 units of the
		// vehicle's parent.
		while (Vector3.Distance (selected.transform.position, car.transform.parent.gameObject.transform.position) > 4f) {
			yield return new WaitForEndOfFrame ();
		}
			
		carController car_controller = car.transform.parent.gameObject.GetComponent<carController> ();
		AgentsManager.DeselectAll ();
		car_controller.CarOccupe (car_controller.getIdDriver(selected));
		selected.GetComponent<AgentController> ().is_driving = true;
		//Encendido de coche y sonido ignición (no se ejecuta para la skateboard)
		if (car.transform.parent.name!="Skateboard"){ 
			SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.car_ignition, 0f, false, 1f);
			SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.car_running, 0f, true, 1f);
		}
		// `selected` becomes the clicked child, not the carController's object, which matches
		// `goOutsideCar` reading the controller from `selected.transform.parent`.
		selected = car;
		touch_signal_particles.gameObject.SetActive (false);
		yield return new WaitForEndOfFrame ();
		if (AppPlayerPrefs.getValue("tutorial3", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0" && HelperActivity.getInstance().step == 7) {
			HelperActivity.getInstance().nextMessage_tutorial3();
		}

			//indicador de hacia a dónde ir (aka compás):
			if (AppPlayerPrefs.getValue("tutorial4", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0" && HelperActivity.getInstance().step == 5)
			{
				CompassActivity.getInstance().useCompass(GameObject.Find("/Scenario/ChargeZone/Charge"),false);
				HelperActivity.getInstance().Helper_GUI.pointArrowTo(GameObject.Find("/Scenario/ChargeZone/Charge"), new Vector2(50f, 70f), null, false);
			}
	}

	IEnumerator GoTo(AgentController agent, Vector3 dest){
		// Waits frame by frame while the agent's animation is blocked before sending the route.
		while (agent.agent_route.animation_controller.b_blocked) {
			yield return new WaitForEndOfFrame ();
		}
		agent.GoTo(dest);

	}

}
