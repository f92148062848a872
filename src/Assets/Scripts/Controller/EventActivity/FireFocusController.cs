/*
 * Runs the fire emergency: when no fire is burning, init or StartFire picks one of the available
 * focus points at random, spawns a "Fire" template under it, points the compass and camera at it
 * and raises OnStartFire. Start first rebuilds fire_focus_positions so that each list index equals
 * a point's id_fire_focus, and every later lookup by focus key indexes that list. FireDestroyed
 * removes the fire object, stops the siren, raises OnEndFire, drops the focus and reports success.
 * getNearestFocus lets vehicles find the closest burning point.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireFocusController : MonoBehaviour {

	int number_of_focus;
	List<int> active_focus = new List<int>();
	public delegate void OnStartFireAction();
	public event OnStartFireAction OnStartFire;
	public delegate void OnEndFireAction();
	public event OnEndFireAction OnEndFire;


	/// <summary>
	/// Scene-assigned points in any order; Start copies them into fire_focus_positions sorted by
	/// id.
	/// </summary>
	public List<FireFocus_Point> fire_focus_positions_no_order = new List<FireFocus_Point>();
	public List<Transform> fire_focus_positions = new List<Transform>();
	/// <summary>
	/// Focus keys that StartFire may pick from; each must be a valid index into
	/// fire_focus_positions.
	/// </summary>
	public List<int> available_fire_focus = new List<int>();

	// Use this for initialization
	void Start () {
		// Builds the list so index i holds the point whose id is i, e.g. three points with ids
		// 2,0,1 end up ordered 0,1,2.
		for(int i=0; i<fire_focus_positions_no_order.Count; i++){
			fire_focus_positions.Add(getFFTransformByID(i));
		}
	}

	public void init (){
		EventsActivity.getInstance().showMissionGUI();
		StartFire();
	}


	public void StartFire(){
		// Only one fire at a time: a new one starts only while no focus is active.
		if(active_focus.Count == 0){
			int focus_key = available_fire_focus[Random.Range(0, available_fire_focus.Count)];
			while(active_focus.Contains(focus_key)){
				focus_key = available_fire_focus[Random.Range(0, available_fire_focus.Count)];
			}
			Debug.Log ("Fuego en "+focus_key);
			active_focus.Add(focus_key);
			GameObject instance_fire = GameObject.Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("Fire")) as GameObject;
			instance_fire.name = "Fire";
			// Parenting under the focus point is what lets FireDestroyed later find the fire as
			// that point's first child.
			instance_fire.transform.parent = fire_focus_positions[focus_key];
			instance_fire.transform.localPosition = new Vector3(0,0,0);
			instance_fire.GetComponent<AudioSource>().enabled = true;
			// Tells the fire which focus it belongs to, so it can pass that key back to
			// FireDestroyed.
			instance_fire.GetComponent<FireController>().id_focus = focus_key;	

			CompassActivity.getInstance().useCompass(instance_fire, false);
			UrbanActivity.getInstance().TouchCamera.AimCameraTo(instance_fire.transform.position);
			if(OnStartFire != null)
				OnStartFire();
		}
	}

	/// <summary>
	/// Linear search by id; when no point carries the id, the first point's transform is returned.
	/// </summary>
	Transform getFFTransformByID(int id){
		for(int i=0; i<fire_focus_positions_no_order.Count; i++){
			if(fire_focus_positions_no_order[i].id_fire_focus == id)
				return fire_focus_positions_no_order[i].transform;
		}
		return fire_focus_positions_no_order[0].transform;
	}


	/// <summary>
	/// Returns the active focus closest to the given position, or null when none is active or all
	/// are 100000 units or farther away.
	/// </summary>
	public Transform getNearestFocus(Vector3 vehicle_position){
		float min_distance = 100000;
		Transform nearest_focus = null;
		for(int i = 0; i < active_focus.Count; i++){
			if(Vector3.Distance(vehicle_position, fire_focus_positions[active_focus[i]].position) < min_distance){
				min_distance =  Vector3.Distance(vehicle_position, fire_focus_positions[active_focus[i]].position);
				nearest_focus = fire_focus_positions[active_focus[i]].transform;
			}
		}
		return nearest_focus;
	}

	/// <summary>
	/// Without an argument (-1) the first active focus is taken as the one put out.
	/// </summary>
	public void FireDestroyed(int id_focus = -1){
		if(id_focus == -1){
			id_focus = active_focus[0];
		}
		// The spawned fire is the focus point's first child.
		Destroy(fire_focus_positions[id_focus].GetChild(0).gameObject);
		SoundManagerActivity.getInstance().StopSound(SoundManagerActivity.fire_siren, true);
		
		
		// OnEndFire is raised before the focus leaves active_focus, so handlers still see it as
		// active.
		if(OnEndFire != null)
			OnEndFire();

		active_focus.Remove(id_focus);
		EventsActivity.getInstance().successEvent();
	}
}
