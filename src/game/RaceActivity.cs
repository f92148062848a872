/*
 * Runs a car race against one route-driven competitor on the city map. startRace starts a
 * coroutine that fades the screen, hides city traffic and pedestrians, resets the competitor and
 * places a copy of the chosen vehicle on the grid. It then counts down three lights before
 * enabling both cars. Lap progress arrives through checkPoint, FinishArrive and CompetitorsArrive.
 * Whichever car first passes number_laps triggers finishRace, which pays or charges coins and
 * calls finish to restore the city.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RaceActivity : Activity
{
	protected static RaceActivity _instance;
	GameObject Race_objects, Agents, Vehicles, PNJs, Semaforos, start_position, competition_car, player_car;
	GameObject Police_car, light1, light2, light3;
	GameObject start_collision, checking_collision;
	TransformData ini_competition_car_transform, player_start_position;
	/// <summary>
	/// These keys are the only car names startRace accepts; any other name throws at the dictionary
	/// lookup.
	/// </summary>
	Dictionary<string, GameObject> cars = new Dictionary<string, GameObject>();
	MainGUI main_GUI;
	int number_laps = 1, current_lap, competitors_current_lap;

	public static RaceActivity getInstance()
	{
		if (_instance == null)
		{
			_instance = new GameObject("RaceActivity").gameObject.AddComponent<RaceActivity>();
			ActivityManager.getInstance().register(_instance);
			moveToActivitiesGroup(_instance);
			ActivityManager.getInstance().addActivityToExceptionList(_instance);
		}
		return _instance;
	}

	public override bool init()
	{
		if ((_state == State.OPENED) || (_state == State.OPENING))
		{
			return true;
		}
		
		setState = State.OPENED;
		return true;
	}
	
	public override bool finish()
	{
		if ((_state == State.CLOSED) || (_state == State.CLOSING))
		{
			return true;
		}

		// Undoes the setup done in waitStartRace and destroys the player's copy of the car; the
		// original vehicle under Vehicles stays.
		Race_objects.SetActive(false);
		Vehicles.SetActive(true);
		Agents.SetActive(true);
		PNJs.transform.position = new Vector3(0,0,0);
		Semaforos.SetActive(true);
		Destroy(player_car);

		setState = State.CLOSED;
		return true;
	}

	public void startRace(string car_name)
	{
		StartCoroutine(waitStartRace(car_name));
	}

	/// <summary>
	/// From the call until the cars are enabled takes about 4.5 s: 0.5 s after the fade, 2 s on the
	/// grid, then 1 s between each light.
	/// </summary>
	IEnumerator waitStartRace(string car_name)
	{
		CameraUtilsActivity.getInstance().Fade();
		yield return new WaitForSeconds(0.5f);

		// Vehicles
		Vehicles.SetActive(false);
		Agents.SetActive(false);
		// Pedestrians are moved far off the map instead of being deactivated; finish puts them
		// back at the origin, whatever their earlier position.
		PNJs.transform.position = new Vector3(10000,0,0);
		Semaforos.SetActive(false);

		// Race
		Race_objects.SetActive(true);
		CameraUtilsActivity.getInstance().camera_mover.AimCameraTo(start_position.transform.position);
		// The competitor is reset from the transform saved in Awake, and its route restarts at
		// step 0. It stays still until the third light.
		competition_car.transform.position = ini_competition_car_transform.position;
		competition_car.transform.rotation = ini_competition_car_transform.rotation;
		competition_car.GetComponent<trafficRoute>().step = 0;
		competition_car.GetComponent<trafficRoute>().enabled = false;
		light1.SetActive(false);
		light2.SetActive(false);
		light3.SetActive(false);

		// Player car
		player_car = Instantiate(cars[car_name]);
		Vehicles.SetActive(false);
		player_car.SetActive(true);
		player_car.transform.position = player_start_position.position;
		player_car.transform.rotation = player_start_position.rotation;
		player_car.GetComponent<carController>().selection_base.SetActive(true);
		player_car.GetComponent<trafficRoute>().crash_distance = .5f;
		// start_position is turned to 180 degrees here, and back to 0 on the last lap or when the
		// race ends.
		start_position.transform.localEulerAngles = new Vector3(270,180,0);
		start_collision.SetActive(true);
		// Lap counters reset for each race; the player's first crossing of the line takes
		// current_lap from 0 to 1.
		current_lap = 0;
		competitors_current_lap = 0;

		CameraUtilsActivity.getInstance().camera_mover.StopAllCoroutines();
		Camera.main.fieldOfView = 15f;
		main_GUI.gameObject.SetActive(false);

		// Initialize race
		yield return new WaitForSeconds(2f);
		Camera.main.fieldOfView = 18f;
		light1.SetActive(true);
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.race_lights, 0f, false, 1f);
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.race_car_ignition, 0f, false, 1f);
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.car_running, 1f, true, 1f);
		yield return new WaitForSeconds(1f);
		Camera.main.fieldOfView = 21f;
		light2.SetActive(true);
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.race_lights, 0f, false, 1f);
		yield return new WaitForSeconds(1f);
		light3.SetActive(true);
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.race_lights, 0f, false, 1f);
		competition_car.GetComponent<trafficRoute>().enabled = true;
		player_car.GetComponent<carController>().b_enabled = true;
		CameraUtilsActivity.getInstance().camera_hit.selected = player_car;
		CameraUtilsActivity.getInstance().camera_mover.camera_mode = TouchCameraMover.CAM_MODE.FOLLOW;
		player_car.GetComponent<carController>().smook_particles.SetActive(true);
	}

	/// <summary>
	/// FinishArrive switches start_collision off and this switches it back on, so a crossing only
	/// counts after the checkpoint has been reached.
	/// </summary>
	public void checkPoint()
	{
		start_collision.SetActive(true);
		if (current_lap == number_laps)
		{
			start_position.transform.localEulerAngles = new Vector3(270,0,0);
		}
	}

	public void FinishArrive()
	{
		start_collision.SetActive(false);
		current_lap++;
		// The race ends on the crossing that takes current_lap past number_laps, but only if the
		// competitor has not already passed it. Whichever car finishes second therefore starts
		// nothing.
		if (current_lap > number_laps && competitors_current_lap <= number_laps)
		{
			StartCoroutine(finishRace(true));
		}
	}

	public void CompetitorsArrive()
	{
		// Competitor arrivals are not gated by the checkpoint. With one lap, its second arrival
		// ends the race as a loss if the player has not already passed number_laps.
		competitors_current_lap++;
		if (competitors_current_lap > number_laps && current_lap <= number_laps)
		{
			StartCoroutine(finishRace(false));
		}
	}

	/// <summary>
	/// A loss also stops the competitor, while a win leaves it driving. Example with race_coins of
	/// 10: a win adds 20 coins and a loss removes 10.
	/// </summary>
	IEnumerator finishRace(bool user_win)
	{
		start_position.transform.localEulerAngles = new Vector3(270,0,0);
		if (!user_win)
		{
			competition_car.GetComponent<trafficRoute>().enabled = false;
		}
		player_car.GetComponent<carController>().b_enabled = false;
		CameraUtilsActivity.getInstance().camera_hit.selected = null;
		CameraUtilsActivity.getInstance().camera_mover.camera_mode = TouchCameraMover.CAM_MODE.FREE;
		CameraUtilsActivity.getInstance().camera_mover.AimCameraTo(start_position.transform.position);
		yield return new WaitForSeconds(2f);

		// Show Main GUI
		CameraUtilsActivity.getInstance().Fade();
		yield return new WaitForSeconds(0.5f);
		main_GUI.gameObject.SetActive(true);
		if (user_win)
		{
			EventsActivity.getInstance().Main_GUI.increaseStat("coins", Params.race_coins * 2);
		}
		else
		{
			EventsActivity.getInstance().Main_GUI.decreaseStat("coins", Params.race_coins);
		}
		CameraUtilsActivity.getInstance().camera_mover.AimCameraTo(UrbanActivity.getInstance().getVehicle("Race car").vehicle_GO_reference.transform.position);
		finish();
	}

	void Awake()
	{
		// GameObject.Find only returns active objects, so /Race and the other roots must be active
		// when Awake runs. Awake then hides /Race itself.
		Race_objects = GameObject.Find("/Race");
		Agents = GameObject.Find("/Agents");
		Vehicles = GameObject.Find("/Vehicles");
		PNJs = GameObject.Find("/PNJs");
		Semaforos = GameObject.Find("/Semaforos");
		main_GUI = GameObject.Find("/Canvas/MainGUI").GetComponent<MainGUI>();
		light1 = GameObject.Find("/Race/light/light1");
		light2 = GameObject.Find("/Race/light/light2");
		light3 = GameObject.Find("/Race/light/light3");
		cars.Add("Police car", Vehicles.transform.FindChildByName("Police car").gameObject);
		cars.Add("Van", Vehicles.transform.FindChildByName("Van").gameObject);
		cars.Add("Firetruck", Vehicles.transform.FindChildByName("Firetruck").gameObject);
		cars.Add("Ambulance", Vehicles.transform.FindChildByName("Ambulance").gameObject);

		// Race
		start_position = Race_objects.transform.FindChildByName("start_position").gameObject;
		competition_car = Race_objects.transform.FindChildByName("competition_car").gameObject;
		checking_collision = Race_objects.transform.FindChildByName("checking_collision").gameObject;
		start_collision = Race_objects.transform.FindChildByName("start_collision").gameObject;
		// The clones keep the starting poses, so every race can reset the competitor and the
		// player's start after the competitor has moved.
		ini_competition_car_transform = TransformUtils.Clone(competition_car.transform);
		player_start_position = TransformUtils.Clone(Race_objects.transform.FindChildByName("player_start_position"));
		Race_objects.SetActive(false);
	}
}
