/*
 * Breaks roads: Start counts the consecutively numbered Road objects, and each StartRoadBreak call
 * puts a "breakGround" object on a random road that is not yet broken.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadsController : MonoBehaviour {
	int number_of_roads;
	public List<int> broken_roads = new List<int>();


	// Use this for initialization
	void Start () {
		int i = 1;
		// Stops at the first missing name: with Road1 to Road4 present the loop ends at i = 5, so
		// there are 4 roads.
		for(; GameObject.Find("/Scenario/Roads/Road"+i); i++){
		}
		number_of_roads = i-1;
	}

	public void StartRoadBreak(){
		// Once every road is broken, calls do nothing, which also keeps the redraw loop below from
		// running forever.
		if(broken_roads.Count < number_of_roads){
			// The int overload excludes the upper bound, so keys run from 1 to number_of_roads.
			int road_key = Random.Range(1, number_of_roads+1);
			while(broken_roads.Contains(road_key)){
				road_key = Random.Range(1, number_of_roads+1);
			}
				
			broken_roads.Add(road_key);
			GameObject instance_break = GameObject.Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("breakGround")) as GameObject;
			instance_break.name = "breakGround";
			instance_break.transform.parent = GameObject.Find("/Scenario/Roads/Road"+road_key).transform;
			instance_break.transform.localPosition = new Vector3(0,0.35f,0);
			instance_break.transform.localEulerAngles = new Vector3(0,0,0);
		}
	}

}
