/*
 * Offers a race when the selected character enters this pilot's trigger. The character's name
 * picks a vehicle, and if that vehicle is enabled the race GUI opens. The trigger and its bubble
 * then stay hidden until WaitForNewRace, started on each enable, turns them back on after a random
 * delay.
 */
using UnityEngine;
using System.Collections;

public class PilotCollider: MonoBehaviour 
{
	private RaceGUI Race_GUI;

	void Awake()
	{
		Race_GUI = GameObject.Find("/Canvas/RaceGUI").GetComponent<RaceGUI>();
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "character" && other.gameObject.GetComponent<AgentController>().selected)
		{
			string name_vehicle = other.gameObject.name;
			string vehicle = string.Empty;
			// The checks run in this order, so the first matching word wins; a name with none of
			// them leaves vehicle empty and starts nothing.
			if(name_vehicle.Contains("Doctor"))
				vehicle = "Ambulance";
			else if(name_vehicle.Contains("Police"))
				vehicle = "Police car";
			else if(name_vehicle.Contains("Worker"))
				vehicle = "Van";
			else if(name_vehicle.Contains("Fire"))
				vehicle = "Firetruck";
			
			if(vehicle != string.Empty && UrbanActivity.getInstance().getVehicle(vehicle).enabled == 1)
			{
				gameObject.GetComponent<BoxCollider>().enabled = false;
				transform.FindChildByName("Race_bubble").gameObject.SetActive(false);
				
				Race_GUI.showGUI(vehicle);
				other.GetComponent<AgentController>().stopAgent(false);
			}else
				Debug.Log("Necesitas un personaje con vehículo");
		}
	}

	void OnEnable()
	{
		// Stopping first leaves only one pending wait when the object is enabled again.
		StopAllCoroutines();
		StartCoroutine(WaitForNewRace());
	}

	IEnumerator WaitForNewRace()
	{
		yield return new WaitForSeconds(Random.Range(20,Params.pilot_max_wait));

		gameObject.GetComponent<BoxCollider>().enabled = true;
		transform.FindChildByName("Race_bubble").gameObject.SetActive(true);
	}
}
