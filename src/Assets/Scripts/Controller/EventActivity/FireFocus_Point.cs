/*
 * Registers a fire-focus point with the controller at /Fire_focus, taking its id from the object
 * name (Point3 gives 3). The id sits in available_fire_focus only while the object is enabled;
 * Awake sets the controller before the first OnEnable.
 */
using UnityEngine;

public class FireFocus_Point : MonoBehaviour {
	private FireFocusController fire_focus_controller;
	public int id_fire_focus;

	void Awake () {
		id_fire_focus = int.Parse(gameObject.name.Replace ("Point", string.Empty));
		fire_focus_controller = GameObject.Find("/Fire_focus").GetComponent<FireFocusController>(); 
		fire_focus_controller.fire_focus_positions_no_order.Add (this);
	}

	void OnEnable(){
		fire_focus_controller.available_fire_focus.Add(id_fire_focus);
	}

	void OnDisable(){
		fire_focus_controller.available_fire_focus.Remove(id_fire_focus);
	}
	

}
