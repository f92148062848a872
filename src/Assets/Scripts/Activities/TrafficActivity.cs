/*
 * Lazily creates one activity object that tracks route objects currently stuck in a traffic jam.
 * Every Params.update_time_traffic_jam_appeal seconds it lowers the "appeal" stat when more than
 * two are registered. Callers add and remove entries, and the coroutine started in Awake polls the
 * list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class TrafficActivity : Activity
{
	protected static TrafficActivity _instance;
	private List<trafficRoute>			trafficJamCars = new List<trafficRoute>();

	public static TrafficActivity getInstance()
	{
		if (_instance==null)
		{
	 		// AddComponent runs Awake here, so polling starts before the activity is registered.
	 		_instance = new GameObject("TrafficActivity").gameObject.AddComponent<TrafficActivity>();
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
		return true;
	}
	
	public override bool finish()
	{
		if (_state == State.CLOSED || _state == State.CLOSING)
			return true;
		setState = State.CLOSED;
		return true;
	}

    public void addCarTrafficJam(trafficRoute car_traffic_route)
    {
        trafficJamCars.Add(car_traffic_route);
    }//addCarTrafficJam

    public void removeCarTrafficJam(trafficRoute car_traffic_route)
    {
        // Remove drops only one matching entry, so a route added twice needs two removals.
        trafficJamCars.Remove(car_traffic_route);
    }//removeCarTrafficJam

	private void Awake() 
	{
		StartCoroutine(checkStatus());
	}//Awake

	private  IEnumerator checkStatus()
	{
		while(true)
		{
			yield return new WaitForSeconds(Params.update_time_traffic_jam_appeal);

            // With 3 routes, appeal drops by 3 each tick; two or fewer cost nothing.
            if (trafficJamCars.Count > 2)
                EventsActivity.getInstance().Main_GUI.decreaseStat("appeal", trafficJamCars.Count, 0.0f);
		}
	}//checkStatus
}//TrafficActivity
