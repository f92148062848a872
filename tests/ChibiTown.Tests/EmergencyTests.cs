/*
 * Plays the four emergency missions to success and, as a theory, each one to time-out. Mission
 * reaches a game with the wanted mission started. The success tests then steer characters and
 * vehicles with Walk, which taps ground points worked out from the mover's live position. They
 * check the mission's effects on scene objects, PNJController's ill list, RoadsController's broken
 * roads, coins and the Screen text. The failure theory checks that a timed-out mission pays
 * nothing and undoes what it did.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// Jobs 15-18: the fire, broken car, epidemic and earthquake missions, to success and to time-out.
public class EmergencyTests
{
	static readonly string[] systems = { "Water system_enabled=1", "Electric system_enabled=1" };

	// A returning player past tutorial 4 with 1000 coins; the mission whose text shows is offered (others are let run out first) and started.
	static Game Mission(string text, params string[] prefs)
	{
		Game game = Game.After(4, 1000, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(systems, prefs)));
		// The houses' rewards window is closed, then 20 s pass so that a mission is on offer.
		game.Do("wait 3", "click /Canvas/TitleGUI/start", "wait 2", "click /Canvas/RewardsGUI/close", "wait 20");
		// Tries up to six offers. An unwanted mission is started and left 125 s to fail, its fail
		// window is dismissed, and 20 s pass for the next offer. If none shows the text, the
		// Assert after the loop fails.
		for (int i = 0; i < 6; i++)
		{
			game.Do("click /Canvas/MainGUI/start_mission", "wait 5");
			if (game.Screen.Contains(text)) break;
			game.Do("click /Canvas/EventGUI/MissionGUI/start", "wait 125", "click /Canvas/EventGUI/FailGUI/ok", "wait 20");
		}
		Assert.Contains(text, game.Screen);
		// The wanted mission is started, and its countdown keeps running for the test.
		game.Do("click /Canvas/EventGUI/MissionGUI/start", "wait 1");
		return game;
	}

	// The player walks (or drives) the selected one there, tapping the ground ahead (aside when held up); the last tap lies 3 m beyond, so it passes through.
	static void Walk(Game game, GameObject who, Vector3 to)
	{
		// Starts at zero, so the first step counts as held up only if the mover stands within 0.5
		// of the origin.
		Vector3 last = Vector3.zero;
		for (int i = 0; i < 40; i++)
		{
			// Steps toward the target by its distance plus 3, capped at 8: from 10 away the tap
			// lands 8 ahead, and from 4 away it lands 7 ahead, 3 beyond.
			Vector3 at = who.transform.position, d = to - at, p = at + d.normalized * Mathf.Min(d.magnitude + 3, 8);
			// Moving less than 0.5 since the last step counts as held up. The tap then goes 6
			// units to the side, perpendicular to the direction in the ground plane.
			bool held_up = Vector3.Distance(at, last) < 0.5f;
			if (held_up)
				p = at + Vector3.Cross(Vector3.up, d.normalized) * 6;
			last = at;
			game.Do(string.Format(CultureInfo.InvariantCulture, "tap {0} 0 {1}", p.x, p.z), "wait 2");
			// Returns only after a tap made within 5 units while not held up, so that tap carries
			// the mover through the target. After 40 steps it stops without error and leaves the
			// outcome to the caller's asserts.
			if (d.magnitude <= 5 && !held_up) return;
		}
	}

	static Vector3 At(string path) { return GameObject.Find(path).transform.position; }

	[Fact]
	public void FiretruckDrivenNearTheFirePutsItOut()
	{
		using (Game game = Mission("Fire!", "Firetruck_enabled=1", "Fireman_enabled=1", "Firewoman_enabled=1", "House1_bought=1"))
		{
			Transform focus = GameObject.Find("/Scenario/Houses/House1/Point0").transform;
			// The fire is the first child of House1's Point0; putting it out leaves the point with
			// no children.
			Assert.Equal("Fire", focus.GetChild(0).name);
			// The fireman is tapped into the firetruck and given 10 s, then the truck is driven to
			// (108, 196).
			game.Do("tap /Agents/Fireman", "wait 1", "tap /Vehicles/Firetruck", "wait 10");
			Walk(game, GameObject.Find("/Vehicles/Firetruck"), new Vector3(108, 0, 196));
			game.Do("wait 5");
			Assert.Contains("RewardGUI/reward2: Mission completed.", game.Screen);
			Assert.Equal(0, focus.childCount);
			game.Do("click /Canvas/EventGUI/RewardGUI/collect", "wait 3");
			// Collecting the reward adds 25 to the 1000 coins.
			Assert.Equal(1025, Game.Coins);
			// the fireman gets out on the ground
			game.Do("tap /Vehicles/Firetruck/vehicle_mesh", "wait 1");
			Assert.Equal(0, At("/Agents/Fireman").y, 1);
		}
	}

	[Fact]
	public void VanTowsTheBrokenCarToTheGasStationWhereItIsRepaired()
	{
		using (Game game = Mission("broken down", "Van_enabled=1", "Gas Station_enabled=1", "Workerwoman_enabled=1", "population=1001"))
		{
			trafficRoute car = GameObject.Find("/Vehicles/Car1").GetComponent<trafficRoute>();
			// Starting this mission puts Car1 in BROKEN mode.
			Assert.Equal(trafficRoute.CAR_MODE.BROKEN, car.car_mode);
			// the camera shows the broken car: the worker is picked in map mode's finder, then walked into the van
			game.Do("click /Canvas/MainGUI/Characters/map", "wait 2", "click /Canvas/MainGUI/character_finder/character1", "wait 3");
			GameObject van = GameObject.Find("/Vehicles/Van");
			// Taps the van up to three times, 10 s apart, until carController.b_enabled turns
			// true.
			for (int i = 0; i < 3 && !van.GetComponent<carController>().b_enabled; i++)
				game.Do("tap /Vehicles/Van", "wait 10");
			// Makes up to three drives to the car's current position, stopping once the car is
			// reparented under hook_null.
			for (int i = 0; i < 3 && car.transform.parent.name != "hook_null"; i++)
				Walk(game, van, car.transform.position);
			Assert.Equal("hook_null", car.transform.parent.name);
			Walk(game, van, At("/Scenario/Gas Station/fuel_zone"));
			game.Do("wait 5");
			Assert.Contains("RewardGUI/reward2: Mission completed.", game.Screen);
			// At the gas station the car is freed and put back under Vehicles.
			Assert.Equal(trafficRoute.CAR_MODE.FREE, car.car_mode);
			Assert.Equal("Vehicles", car.transform.parent.name);
		}
	}

	[Fact]
	public void DoctorWithVaccinesFromTheCurePackCuresTheFiveIll()
	{
		using (Game game = Mission("ill!", "Hospital_enabled=1", "Doctorman_enabled=1", "Doctorwoman_enabled=1", "population=2000"))
		{
			PNJController pnj = EventsActivity.getInstance().PNJ_controller;
			// The epidemic makes five citizens ill.
			Assert.Equal(5, pnj.Ill_citiziens.Count);
			GameObject doctor = GameObject.Find("/Agents/Doctorwoman");
			game.Do("tap /Agents/Doctorwoman", "wait 1");
			// The doctor passes over the cure pack, after which the inventory shows 5 in item1.
			Walk(game, doctor, At("/Scenario/Cure_pack"));
			// without vaccines in hand the doctor cures no one
			Walk(game, doctor, pnj.getNearestIll().transform.position);
			Assert.Equal(5, pnj.Ill_citiziens.Count);
			game.Do("click /Canvas/MainGUI/Characters/objects", "wait 1");
			Assert.Contains("itemsScroll/item1/Number/number: 5", game.Screen);
			game.Do("click /Canvas/InventoryGUI/inventory/items/itemsScroll/item1", "wait 1");
			// Makes up to ten walks, each to whichever ill citizen is nearest at that moment,
			// until none is left.
			for (int i = 0; i < 10 && pnj.Ill_citiziens.Count > 0; i++)
				Walk(game, doctor, pnj.getNearestIll().transform.position);
			game.Do("wait 3");
			Assert.Empty(pnj.Ill_citiziens);
			// 1000 + 50 on completion.
			Assert.Equal(1050, Game.Coins);
			Assert.Contains("RewardGUI/reward2: Mission completed.", game.Screen);
		}
	}

	[Fact]
	public void WorkerWithTheScrewdriverRepairsEverythingTheEarthquakeBroke()
	{
		using (Game game = Mission("earthquake"))
		{
			RoadsController roads = GameObject.Find("/Scenario/Roads").GetComponent<RoadsController>();
			List<BrittleObject> broken = new List<BrittleObject>();
			foreach (BrittleObject b in GameObject.Find("/Scenario").GetComponentsInChildren<BrittleObject>())
				if (b.b_broken) broken.Add(b);
			// The earthquake breaks four BrittleObjects under Scenario and one road.
			Assert.Equal(4, broken.Count);
			Assert.Single(roads.broken_roads);
			GameObject worker = GameObject.Find("/Agents/Workerman");
			game.Do("tap /Agents/Workerman", "wait 1");
			// with empty hands the worker repairs nothing
			broken.Sort((a, b) => Vector3.Distance(a.transform.position, worker.transform.position).CompareTo(Vector3.Distance(b.transform.position, worker.transform.position)));
			Walk(game, worker, broken[0].transform.position);
			Assert.True(broken[0].b_broken);
			game.Do("click /Canvas/MainGUI/Characters/objects", "click /Canvas/InventoryGUI/inventory/items/itemsScroll/item1", "wait 1");
			// Runs up to ten rounds. Each round gathers the broken roads' positions and the
			// still-broken objects, then walks to the nearest, so repairs go greedily from
			// wherever the worker ends up.
			for (int i = 0; i < 10; i++)
			{
				List<Vector3> left = new List<Vector3>();
				foreach (int r in roads.broken_roads)
					left.Add(At("/Scenario/Roads/Road" + r));
				foreach (BrittleObject b in broken)
					if (b.b_broken) left.Add(b.transform.position);
				if (left.Count == 0) break;
				left.Sort((a, b) => Vector3.Distance(a, worker.transform.position).CompareTo(Vector3.Distance(b, worker.transform.position)));
				Walk(game, worker, left[0]);
			}
			game.Do("wait 3");
			Assert.Contains("RewardGUI/reward2: Mission completed.", game.Screen);
			Assert.Empty(roads.broken_roads);
			// 1000 + 25 on completion.
			Assert.Equal(1025, Game.Coins);
		}
	}

	[Theory]
	[InlineData("Fire!", "Firetruck_enabled=1", "House1_bought=1")]
	[InlineData("broken down", "Van_enabled=1", "Gas Station_enabled=1", "population=1001")]
	[InlineData("ill!", "Hospital_enabled=1", "population=2000")]
	[InlineData("ill!", "Hospital_enabled=1")] // the worker alone can fall ill
	[InlineData("earthquake")]
	public void MissionLeftAloneTimesOutAndFails(string text, params string[] prefs)
	{
		using (Game game = Mission(text, prefs))
		{
			// 125 s outlasts the mission, so it must end FAILED with no reward and no coins paid.
			game.Do("wait 125");
			string screen = game.Screen;
			Assert.Contains("FailGUI/fail1: FAILED", screen);
			Assert.DoesNotContain("RewardGUI", screen);
			Assert.Equal(1000, Game.Coins);
			// Whatever the mission, no road may keep a breakGround child, and House1's Point0 must
			// be gone or have no children.
			for (int i = 1; i <= 6; i++)
				Assert.Null(GameObject.Find("/Scenario/Roads/Road" + i + "/breakGround"));
			GameObject focus = GameObject.Find("/Scenario/Houses/House1/Point0");
			Assert.True(focus == null || focus.transform.childCount == 0);
			// the epidemic's ill are well again and its cure pack is put away
			Assert.Empty(EventsActivity.getInstance().PNJ_controller.Ill_citiziens);
			Assert.Null(GameObject.Find("/Scenario/Cure_pack"));
		}
	}
}
