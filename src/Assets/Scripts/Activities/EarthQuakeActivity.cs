/*
 * Runs the earthquake mission: opening it shakes the camera, breaks lights and hydrants, starts
 * road breaks and then waits until all are repaired before reporting success and closing. Light
 * and hydrant repairs arrive through the OnRepair events of the two BrittleObjectsController
 * instances and decrement a counter, while roads count as fixed once they leave
 * RoadsController.broken_roads. finish unsubscribes, stops the waiting coroutine and removes any
 * cracks still on the roads.
 */
using UnityEngine;
using System.Collections;

public class EarthQuakeActivity : Activity
{
	protected static EarthQuakeActivity _instance;

	BrittleObjectsController lights_controller;
	BrittleObjectsController hydrants_controller;
	RoadsController roads_controller;
	int objects_to_break = 2;
	int objects_to_repair;

	public static EarthQuakeActivity getInstance()
	{
		if (_instance == null)
		{
			_instance = new GameObject("EarthQuakeActivity").gameObject.AddComponent<EarthQuakeActivity>();
			ActivityManager.getInstance().register(_instance);
			Activity.moveToActivitiesGroup(_instance);
			ActivityManager.getInstance().addActivityToExceptionList(_instance);
		}
		return _instance;
	}

	public override bool init()
	{
		if (_state == State.OPENED || _state == State.OPENING)
			return true;
		setState = State.OPENED;
		//El temblor muestra la misión al acabar
		Camera.main.GetComponent<cameraShake>().Shake();
		for (int i = 0; i < objects_to_break; i++)
		{
			lights_controller.BreakObject(0);
			hydrants_controller.BreakObject(0);
		}
		// Two breaks per pass: with objects_to_break 2 this expects 4 repairs.
		objects_to_repair = objects_to_break * 2;
		roads_controller.StartRoadBreak();
		lights_controller.OnRepair += objectRepaired;
		hydrants_controller.OnRepair += objectRepaired;
		StartCoroutine(WaitForRepairs());
		return true;
	}

	public override bool finish()
	{
		if (_state == State.CLOSED || _state == State.CLOSING)
			return true;
		setState = State.CLOSED;
		// Stops WaitForRepairs so a manual close cannot later report success.
		StopAllCoroutines();
		lights_controller.OnRepair -= objectRepaired;
		hydrants_controller.OnRepair -= objectRepaired;
		// Each key names a RoadN child whose breakGround crack is destroyed; clearing afterwards
		// lets the next quake start with no roads listed.
		foreach (int road_key in roads_controller.broken_roads)
			Destroy(GameObject.Find("/Scenario/Roads/Road" + road_key + "/breakGround"));
		roads_controller.broken_roads.Clear();
		return true;
	}

	void Awake()
	{
		lights_controller = GameObject.Find("/Scenario/Electric system/Lights").GetComponent<BrittleObjectsController>();
		hydrants_controller = GameObject.Find("/Scenario/Water system").GetComponent<BrittleObjectsController>();
		roads_controller = GameObject.Find("/Scenario/Roads").GetComponent<RoadsController>();
	}

	void objectRepaired()
	{
		objects_to_repair--;
	}

	//Éxito cuando se ha reparado todo lo roto (la calle sale de broken_roads al repararse)
	IEnumerator WaitForRepairs()
	{
		// Polls every half second until the counter is at or below zero and no road is still
		// listed.
		while (objects_to_repair > 0 || roads_controller.broken_roads.Count > 0)
			yield return new WaitForSeconds(0.5f);
		EventsActivity.getInstance().successEvent();
		finish();
	}
}
