/*
 * Runs one selectable citizen character. Start registers it in the citizen list (unless
 * `b_inmune`) and in `AgentsManager.agents`, builds a hidden selection marker, caches the two
 * GUIs, gives it empty hands and deactivates it unless its character record has `enabled == 1`.
 * `Select` only preselects; LateUpdate promotes that to `selected` on the next mouse release.
 * After that, clicks and drags outside the UI steer `agent_route` to the clicked ground point. The
 * held object is refreshed from the character's inventory on selection and after each inventory
 * change. `changeState` switches the body tint and a floating state icon for the ILL state.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AgentController : MonoBehaviour {

	public TrafficController traffic_controller;
	public AgentRoute agent_route;

	public GameObject selection_base;

	/// <summary>
	/// Time of the last mouse-down, used on release to tell a tap from a hold longer than 0.3 s.
	/// </summary>
	float time_passed;

	public float orig_max_speed;
	public float current_speed;
	public bool selected;
	/// <summary>
	/// Set by Select and turned into `selected` on the next mouse-up, so the click that selects the
	/// character never also issues a move order.
	/// </summary>
	bool preselected;

	public bool is_driving;

	public CharacterObject selected_object;

	public GameObject city_objects;
	CharacterGUI character_GUI;
	InventoryGUI inventory_GUI;

	public Sprite character_sprite;
	public Sprite character_mini_sprite;

	public enum AGENT_STATE {NORMAL, ILL, HUNGRY};
	public AGENT_STATE agent_state = AGENT_STATE.NORMAL;

	public bool b_inmune;

	public delegate void OnSelectedAction();
	public event OnSelectedAction OnSelected;

	public delegate void OnDeselectedAction();
	public event OnSelectedAction OnDeselected;

	public delegate void OnChangeObjectAction();
	public event OnChangeObjectAction OnChangeObject;

	// Use this for initialization
	void Start () {
		//Asignamos los sprites
		if(Resources.Load<Sprite>("characters/"+gameObject.name+"_mini")){
			// Loads the sprite again only after the same path has been checked to exist; otherwise
			// the missing path is logged and the field keeps its current value.
			character_mini_sprite = Resources.Load<Sprite>("characters/"+gameObject.name+"_mini");
		}else{
			Debug.Log("Falta textura: characters/"+gameObject.name+"_mini");
		}

		//Añadimos a la lista de ciudadanos
		if (!b_inmune)
		EventsActivity.getInstance ().PNJ_controller.Citiziens.Add (gameObject);

		//Creamos la bsae de selección
		selection_base = Instantiate (TemplatesActivity.getInstance().getTemplateGObyName ("selection_base"));
		// The marker is parented to the character and sits just below its origin, so it moves with
		// it; Select and Deselect only toggle it.
		selection_base.transform.parent = transform;
		selection_base.transform.localPosition = new Vector3 (0f, -0.06f, 0f);
		selection_base.SetActive (false);

		// Keeps the route's starting `max_speed`, read before anything here changes it.
		orig_max_speed = agent_route.max_speed;
		AgentsManager.agents.Add (this);
		character_GUI = GameObject.Find ("/Canvas/MainGUI/Characters").GetComponent<CharacterGUI> ();
		inventory_GUI = GameObject.Find ("/Canvas/InventoryGUI").GetComponent<InventoryGUI> ();

		selected_object = ObjectsActivity.getInstance().empty_hands;

		agent_state = AGENT_STATE.NORMAL;
		// The empty branch keeps the character active only when `enabled` is exactly 1; any other
		// value deactivates the whole GameObject.
		if (UrbanActivity.getInstance ().getCharacter (name).enabled == 1) {
		} else {
			gameObject.SetActive (false);
		}
	}
	
	void OnApplicationQuit(){
		// Saves the position as its `ToString` text under `<name>_position` when the application
		// quits.
		AppPlayerPrefs.recordValue (gameObject.name + "_position", transform.position.ToString (), AppPlayerPrefs.PARAM_TYPE.STRING);
	}

	// Update is called once per frame
	void LateUpdate () {
		if (Input.GetMouseButtonDown (0)) {
			// `mouse_pressed` stays true until the mouse is released or `stopAgent` runs, so
			// holding the button re-aims the route every frame.
			mouse_pressed = true;
			time_passed = Time.time;
		}


		// The raycast runs only for a fully selected character and never when the pointer is over
		// a UI element.
		if (selected && mouse_pressed && !EventSystem.current.IsPointerOverGameObject ()) {

			//prioridad global
			RaycastHit[] hits;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			hits = Physics.RaycastAll (ray);

			bool prioriti_over = false;
			for (int i = 0; i < hits.Length; i++) {
				// A single hit tagged `collision_priority` anywhere along the ray cancels every
				// ground move for this click.
				if (hits [i].collider.tag == "collision_priority") {
					prioriti_over = true;
				}
			}

			for (int i = 0; i < hits.Length; i++) {
				// Only the first layer-8 hit in the array is used; the `break` below stops the
				// scan even when the point falls outside the allowed area.
				if (hits [i].collider.gameObject.layer == 8 && !prioriti_over) {
					UrbanActivity.getInstance().TouchCamera.mouseHit.touch_signal.transform.position = hits[i].point;
					UrbanActivity.getInstance().TouchCamera.mouseHit.touch_signal_particles.gameObject.SetActive (false);

					// The destination is accepted only strictly inside x 75–185 and z 75–234; the
					// touch marker still moves to points outside that box.
					if (hits [i].point.x > 75f)
					if (hits [i].point.x < 185f)
						if (hits [i].point.z > 75f)
						if (hits [i].point.z < 234f) {
								agent_route.setRouteControlled (hits [i].point);
							}
					break;
				}
			}

		}

		if (preselected || selected)
		if (Input.GetMouseButtonUp (0)) {
			// A press held longer than 0.3 s counts as a hold: running stops and the idle
			// animation plays. A shorter tap on a selected character, away from the UI, shows the
			// touch particles instead.
			if (Time.time - time_passed > 0.3f) {
				agent_route.b_agent_is_running = false;
				agent_route.animation_controller.IdleAnim ();
				UrbanActivity.getInstance().TouchCamera.mouseHit.touch_signal_particles.gameObject.SetActive (false);
			} else 
				if (selected && !EventSystem.current.IsPointerOverGameObject ()) {
					UrbanActivity.getInstance().TouchCamera.mouseHit.touch_signal_particles.gameObject.SetActive (true);
				}
			
			if (preselected) {
				preselected = false;
				selected = true;
			}
			mouse_pressed = false;
		}
	}

	public void Deselect(){

		// Events and side effects fire only if the character was selected or preselected, so
		// repeated calls are harmless.
		if (selected || preselected) {
			selected = false;
			preselected = false;
			selection_base.SetActive (false);
			stopAgent ();
			if (OnDeselected != null)
				OnDeselected ();
		}
	}

	public void Select(){

		preselected = true;
		selection_base.SetActive (true);
		agent_route.animation_controller.SelectedAnim (true);

		// Empty hands and the shopping bag are kept as they are. Any other held object is replaced
		// by the current entry with the same name in this character's inventory, and falls back to
		// empty hands when none remain.
		if(!selected_object.Equals(ObjectsActivity.getInstance().empty_hands) && !selected_object.Equals(ObjectsActivity.getInstance().shopping_bag)){
			selected_object = ObjectsActivity.getInstance ().characters_objects [getName ()] [ObjectsActivity.getInstance ().getObjectID (ObjectsActivity.getInstance ().characters_objects [getName ()], selected_object.name)];
			if (selected_object.quantity < 1)
				selected_object = ObjectsActivity.getInstance ().empty_hands;
		}

		character_GUI.changeObjectSprite (selected_object.name, selected_object.quantity);
		// Registers this character as the inventory GUI's target, so later inventory changes
		// report here.
		inventory_GUI.selected_character = this;

		SoundManagerActivity.getInstance(). PlaySound (SoundManagerActivity.my_turn, 0, false, 0.3f);
		if (OnSelected != null)
			OnSelected ();
	}

	public void ChangeSelectedObject(CharacterObject _object){
		selected_object = _object;
		character_GUI.changeObjectSprite (selected_object.name, selected_object.quantity);
		if (OnChangeObject != null)
			OnChangeObject ();
	}

	public void AddPersonalObject(string key, int quantity){
		// The inventory is looked up by `getName()`, and the prefix `characters_objects_<name>_`
		// is passed along with the key and amount.
		ObjectsActivity.getInstance().changeObjectQuantity_by_name (ObjectsActivity.getInstance().characters_objects [getName()], key, quantity, "characters_objects_" + getName() + "_");
	}

	public void wastePersonalObject(string key, int number = -1){

		// `number` defaults to -1 and goes to the same quantity change as `AddPersonalObject`. The
		// returned value decides whether the hands go empty or the held object is re-read by its
		// name.
		int quantity = ObjectsActivity.getInstance().changeObjectQuantity_by_name (ObjectsActivity.getInstance().characters_objects [getName()], key, number, "characters_objects_" + getName() + "_");

		if (quantity < 1)
			selected_object = ObjectsActivity.getInstance().empty_hands;
		else
			selected_object = ObjectsActivity.getInstance().characters_objects [getName()][ObjectsActivity.getInstance().getObjectID(ObjectsActivity.getInstance().characters_objects [getName()],selected_object.name)];
		
		// The GUI is refreshed only while this character is fully selected.
		if (selected)
			inventory_GUI.updateCharacterGUI (quantity);
	}

	public string getName(){
		string name = string.Empty;
		// "woman" is tested first because it contains "man". For example, "woman2" gives "2",
		// while "man5" gives "5"; removing "man" from "woman2" would leave "wo2".
		if (gameObject.name.Contains ("woman"))
			name = gameObject.name.Replace ("woman", string.Empty);
		else
			name = gameObject.name.Replace ("man", string.Empty);
		return name;
	}

	public void GoTo(Vector3 dest_position){
		agent_route.setRouteControlled (dest_position);
	}
	bool mouse_pressed;

	public void stopAgent(bool b_anim = false){
		// Clearing `mouse_pressed` as well ends any steering drag still in progress.
		agent_route.ClearRoute ();
		mouse_pressed = false;
		if(b_anim)
			agent_route.animation_controller.giveAnim ();
	}

	GameObject agent_state_GO;

	public void changeState(AGENT_STATE _state){
		//cambiamos a enfermo

		if (_state == AGENT_STATE.ILL && !b_inmune) {
			// The state icon is created from its template only once and then shown or hidden again
			// on later changes.
			if (agent_state_GO == null) {
				agent_state_GO = Instantiate (TemplatesActivity.getInstance().getTemplateGObyName ("character_state"));
				agent_state_GO.transform.parent = transform;
			} else
				agent_state_GO.SetActive (true);

			// The tint is set on the SkinnedMeshRenderer two levels down at child 0 → child 0, so
			// that hierarchy must exist.
			transform.GetChild(0).GetChild(0).GetComponent<SkinnedMeshRenderer>().material.SetColor("_Color",new Color32(129,152,236,255));

			agent_state_GO.transform.position = transform.position + new Vector3 (-1f, 2.4f, 0f);
			agent_state_GO.GetComponent<CharacterStateIcon> ().change_icon ("icons/skull", new Color32 (203, 154, 255, 255));
		
		}

		//curación
		if (_state == AGENT_STATE.NORMAL && agent_state == AGENT_STATE.ILL) {
			transform.GetChild(0).GetChild(0).GetComponent<SkinnedMeshRenderer>().material.SetColor("_Color",new Color32(201,201,201,255));
			agent_state_GO.SetActive (false);
		}

		// An immune character never takes the ILL state; every other requested state is stored.
		if (_state != AGENT_STATE.ILL || !b_inmune)
			agent_state = _state;
	}

}
