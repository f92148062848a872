// Part of the host that plays Unity's part: the town's /Vehicles (the player's, the bought ones, the traffic) and the /Race.
using System.Collections.Generic;
using UnityEngine;

public static partial class Town
{
	// the vehicles the player drives: x, z, heading, their drivers
	static readonly string[] driven = { "Van", "Firetruck", "Police car", "Ambulance", "Skateboard" };
	static readonly float[,] driven_at = { { 100, 175, 90 }, { 158, 185, 0 }, { 104, 145, 90 }, { 160, 115, 0 }, { 128, 180, 90 } };
	static readonly string[][] drivers = { new[] { "Workerman", "Workerwoman" }, new[] { "Fireman", "Firewoman" },
		new[] { "Policeman", "Policewoman" }, new[] { "Doctorman", "Doctorwoman" }, new[] { "Postwoman", "Chefman", "Chefwoman" } };
	// the traffic (the bought Taxi, Bus and Rubbish truck, and Car1..4 by population): route, start point
	static readonly string[] traffic_cars = { "Taxi", "Bus", "Rubbish truck", "Car1", "Car2", "Car3", "Car4" };
	static readonly int[,] traffic_at = { { 2, 9 }, { 1, 17 }, { 3, 1 }, { 1, 2 }, { 2, 6 }, { 3, 6 }, { 1, 9 } };
	static readonly Vector3 car = new Vector3(2, 1.5f, 4);

	// A vehicle: its body "vehicle_mesh" (the box that is hit and tapped), its route and its crash ray at car height.
	static trafficRoute Vehicle(string p, Vector3 at, float heading, Vector3 size, int route)
	{
		At(p, at.x, 0, at.z).transform.eulerAngles = new Vector3(0, heading, 0);
		Box(p + "/vehicle_mesh", size.x, size.y, size.z, false);
		trafficRoute r = A<trafficRoute>(p);
		r.ray = Local(p + "/ray", 0, 1.2f, size.z / 2 + 0.3f);
		r.traffic_controller = traffic;
		r.route = route;
		return r;
	}

	static void Vehicles()
	{
		for (int i = 0; i < driven.Length; i++)
		{
			string p = "/Vehicles/" + driven[i];
			Vector3 size = driven[i] == "Skateboard" ? new Vector3(0.6f, 0.3f, 1.2f) : car;
			Vehicle(p, new Vector3(driven_at[i, 0], 0, driven_at[i, 1]), driven_at[i, 2], size, 1).car_mode = trafficRoute.CAR_MODE.CONTROLLED;
			N(p + "/vehicle_mesh").tag = "vehicle";
			carController drive = A<carController>(p);
			drive.drivers = new List<GameObject>();
			foreach (string d in drivers[i])
				drive.drivers.Add(N("/Agents/" + d));
			drive.selection_base = SceneKit.Hide(p + "/selection_base");
			drive.smook_particles = SceneKit.Hide(p + "/smook_particles");
		}

		// the van hooks with the swinging arm on its front and tows behind it
		const string van = "/Vehicles/Van/", arm = van + "vehicle_mesh/hook_arm";
		Local(arm, 0, 0, car.z / 2 + 0.8f);
		A<hookController>(arm).hook_animation = A<Animation>(arm);
		Box(arm + "/hook", 1.5f, 1.5f, 1.5f, true);
		hookCollision hook = A<hookCollision>(arm + "/hook");
		hook.hook_null = Local(van + "hook_null", 0, 1.5f, -car.z / 2 - 1);
		hook.hook_null_copy = Local(van + "hook_null_copy", 0, 1.5f, -car.z / 2 - 1);
		hook.hook_null.transform.localEulerAngles = hook.hook_null_copy.transform.localEulerAngles = new Vector3(0, 180, 0);
		hook.place_arrows_shop = N(S + "Shop1/place_arrows");
		hook.place_arrows_gas = N(S + "Gas Station/place_arrows");
		hook.restart_position = N(S + "Gas Station/restart_position").transform;

		// the fire truck carries its driver on top, with the hose
		const string truck = "/Vehicles/Firetruck/";
		FiretruckController fire = A<FiretruckController>("/Vehicles/Firetruck");
		fire.car_controller = A<carController>("/Vehicles/Firetruck");
		fire.Firefocus = A<FireFocusController>("/Fire_focus");
		fire.take_null = Local(truck + "take_null", 0, 2.6f, -1).transform;
		fire.Firehose = A<FirehoseController>(truck + "firehose");
		fire.Firehose.firehose_angle = Local(truck + "firehose", 0, 2.6f, 0).transform;
		SceneKit.Hide(truck + "firehose");

		At("/Vehicles/Race car", 180, 0, 185);
		Box("/Vehicles/Race car/vehicle_mesh", car.x, car.y, car.z, false);

		for (int i = 0; i < traffic_cars.Length; i++)
		{
			int route = traffic_at[i, 0], step = traffic_at[i, 1];
			Vector3 from = RoutePoint(route - 1, step), to = RoutePoint(route - 1, step + 1);
			string p = "/Vehicles/" + traffic_cars[i];
			trafficRoute r = Vehicle(p, from, Mathf.Atan2(to.x - from.x, to.z - from.z) * Mathf.Rad2Deg, car, route);
			if (p.Contains("Car"))
			{
				r.bubble = Local(p + "/bubble", 0, 3, 0);
				SceneKit.Hide(p + "/bubble");
				Box(p + "/hook_collider", car.x + 1, car.y, car.z + 1, true);
			}
		}
	}

	// The race: start line, half-way check, the competitor on the Race route, the player's start and the lights.
	static void Race()
	{
		const string r = "/Race/";
		At(r + "start_position", 110, 0, 95);
		Zone<RaceStartCollision>(r + "start_collision", 110, 95, 1, 12);
		Zone<CompetitorCollision>(r + "competitor_collision", 112, 95, 1, 12);
		Zone<CheckingRaceCollision>(r + "checking_collision", 110, 145, 1, 12);
		At(r + "player_start_position", 104, 0, 92).transform.eulerAngles = new Vector3(0, 90, 0);
		Vehicle(r + "competition_car", new Vector3(104, 0, 98), 90, car, 4);
		N(r + "competition_car/vehicle_mesh").tag = "vehicle";
		for (int i = 1; i <= 3; i++)
			At(r + "light/light" + i, 104 + 2 * i, 4, 100);
	}
}
