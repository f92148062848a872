/*
 * Tests the mission system: the offer button and countdown, the ads offered when coins are low,
 * and the merchant, mail, thief and injured-child missions. Play opens the town and waits until a
 * mission is offered. Offer cycles through offers until the wanted one comes, starting it. Walk
 * steers the selected mover toward a point in capped steps. Each mission test then checks the
 * reward text, coins, appeal and objects in the scene.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// Jobs 11-14 and 19: the missions system and the mail, thief, injured child and merchant missions.
public class MissionTests
{
	/// <summary>
	/// mission prefixes paths in the mission window; collect is a complete command ready for Do.
	/// </summary>
	const string mission = "/Canvas/EventGUI/MissionGUI/", collect = "click /Canvas/EventGUI/RewardGUI/collect";

	// The title's Start, the houses' rewards put aside, and the first mission offered (15 s after the start).
	static Game Play(Game game)
	{
		game.Do("wait 3", "click /Canvas/TitleGUI/start", "wait 2", "click /Canvas/RewardsGUI/close", "wait 20");
		return game;
	}

	// Opens the offered missions until the one with these words comes; the others are started and left to time out.
	static void Offer(Game game, string words)
	{
		// Tries up to 20 offers. Every offered mission is started, the wanted one included. Any
		// other is waited out for 125 s and its failure dismissed, then 20 s pass for the next
		// offer.
		for (int i = 0; i < 20; i++)
		{
			game.Do("click /Canvas/MainGUI/start_mission", "wait 5");
			bool wanted = game.Screen.Contains(mission + "text: " + words);
			game.Do("click " + mission + "start");
			if (wanted)
				return;
			game.Do("wait 125", "click /Canvas/EventGUI/FailGUI/ok", "wait 20");
		}
		Assert.Fail("never offered: " + words);
	}

	// The player taps the ground a few metres ahead of the selected character (or vehicle) until it gets there.
	static void Walk(Game game, string who, float x, float z)
	{
		Transform t = GameObject.Find(who).transform;
		// Stops once within 1 unit of (x, 0, z) or after 30 taps; the distance includes the
		// mover's height.
		for (int i = 0; i < 30 && Vector3.Distance(t.position, new Vector3(x, 0, z)) > 1; i++)
		{
			// From more than 8 away it taps 8 units ahead; closer than that it taps the target
			// itself.
			Vector3 d = new Vector3(x, 0, z) - t.position, p = d.magnitude > 8 ? t.position + d.normalized * 8 : t.position + d;
			game.Do(string.Format(CultureInfo.InvariantCulture, "tap {0} 0 {1}", p.x, p.z), "wait 1");
		}
	}

	static int Appeal { get { return PlayerPrefs.GetInt("appeal"); } }

	[Fact]
	public void MissionButtonOffersWhatIsBoughtCountsDownAndTimesOut()
	{
		using (Game game = Play(Game.After(4, 1000, "Van_enabled=1")))
		{
			// map mode and back: the offered mission and the improvements show again
			game.Do("click /Canvas/MainGUI/Characters/map", "wait 1", "click /Canvas/MainGUI/Characters/map", "wait 1");
			Assert.Contains("[button] /Canvas/MainGUI/start_mission", game.Screen);
			Assert.Contains("[button] /Canvas/MainGUI/improves_button", game.Screen);
			game.Do("click /Canvas/MainGUI/start_mission", "wait 1");
			// With the van bought, the first mission offered is the shop's goods. It shows no
			// close button, so it can only be started.
			Assert.Contains(mission + "text: The shop has run out of goods!", game.Screen);
			Assert.DoesNotContain(mission + "close", game.Screen);
			Assert.True(GameObject.Find(mission + "character_detail2").activeSelf);
			game.Do("click " + mission + "start", "wait 10.5");
			// 10.5 s after the start, the countdown reads 1:50.
			Assert.Contains("countdown_text: 1:50", game.Screen);
			game.Do("click /Canvas/MainGUI/Characters/map", "wait 1", "click /Canvas/MainGUI/Characters/map", "wait 1");
			Assert.DoesNotContain("start_mission", game.Screen);
			// Another 110 s runs past the end: the countdown and the mission button go, and the
			// fail window shows.
			game.Do("wait 110");
			string screen = game.Screen;
			Assert.Contains("/Canvas/EventGUI/FailGUI/fail1: FAILED", screen);
			Assert.DoesNotContain("countdown_text", screen);
			Assert.DoesNotContain("start_mission", screen);
			// After dismissing the failure and waiting 20 s, a new offer shows; coins are
			// unchanged.
			game.Do("click /Canvas/EventGUI/FailGUI/ok", "wait 20");
			Assert.Contains("[button] /Canvas/MainGUI/start_mission", game.Screen);
			Assert.Equal(1000, Game.Coins);
		}
	}

	[Fact]
	public void AdsOfferWhenPoorOnlyAFinishedAdTopsCoinsUpToSixHundred()
	{
		using (Game game = Play(Game.After(4, 100, "Van_enabled=1")))
		{
			try
			{
				// Loops up to 80 times until two ads have been watched; when no watch button
				// shows, it plays one mission to time-out and looks again.
				for (int watched = 0, i = 0; watched < 2 && i < 80; i++)
				{
					if (game.Screen.Contains("[button] /Canvas/AdsGUI/watch"))
					{
						// The first watch runs with testMode off and must leave the coins at 100;
						// the second runs with it on and must bring them to 600.
						Advertisement.testMode = watched == 1;
						game.Do("click /Canvas/AdsGUI/watch", "wait 2");
						Assert.DoesNotContain("/Canvas/AdsGUI/watch", game.Screen);
						Assert.Equal(watched++ == 0 ? 100 : 600, Game.Coins);
					}
					else
						game.Do("click /Canvas/MainGUI/start_mission", "wait 1", "click " + mission + "start", "wait 125", "click /Canvas/EventGUI/FailGUI/ok", "wait 20");
				}
			}
			finally { Advertisement.testMode = false; }
			Assert.Equal(600, Game.Coins);
		}
	}

	[Fact]
	public void MerchantVanHaulsTheChargeToTheShop()
	{
		using (Game game = Play(Game.After(4, 1000, "Van_enabled=1", "Workerman_enabled=1", "shop_objects_0_quantity=12")))
		{
			game.Do("click /Canvas/MainGUI/start_mission", "wait 1", "click " + mission + "start", "tap /Agents/Workerman", "wait 1");
			// Starting the merchant mission empties shop object 0 (it was 12) and puts a Charge
			// object in the ChargeZone.
			Assert.Equal(0, PlayerPrefs.GetInt("shop_objects_0_quantity"));
			Assert.NotNull(GameObject.Find("/Scenario/ChargeZone/Charge"));
			// The worker walks to (104, 175) and is tapped into the van, which is then driven in
			// three legs ending at (140, 170).
			Walk(game, "/Agents/Workerman", 104, 175);
			game.Do("tap /Vehicles/Van/vehicle_mesh", "wait 2");
			Walk(game, "/Vehicles/Van", 140, 131);
			Walk(game, "/Vehicles/Van", 140, 130);
			Walk(game, "/Vehicles/Van", 140, 170);
			game.Do("wait 3");
			Assert.Contains("/Canvas/EventGUI/RewardGUI/reward2: Mission completed.", game.Screen);
			// Completion pays 20 and restocks the shop to Params.shop_max_stock; collecting adds
			// 25 more, giving 1045, and appeal becomes 20.
			Assert.Equal(1020, Game.Coins);
			Assert.Equal(Params.shop_max_stock, ObjectsActivity.getInstance().shop_objects[0].quantity);
			game.Do(collect, "wait 3");
			Assert.Equal(1045, Game.Coins);
			Assert.Equal(20, Appeal);
		}
	}

	[Fact]
	public void MailPostwomanDeliversLettersToTheMailboxes()
	{
		using (Game game = Play(Game.After(4, 1000, "Post Office_enabled=1", "Postwoman_enabled=1", "House1_bought=1", "House2_bought=1", "House3_bought=1", "population=300")))
		{
			Offer(game, "Letters have arrived!");
			game.Do("tap /Agents/Postwoman", "wait 1");
			// At (154, 140) the postwoman gains a letters child object.
			Walk(game, "/Agents/Postwoman", 154, 140);
			Assert.NotNull(GameObject.Find("/Agents/Postwoman/letters"));
			Walk(game, "/Agents/Postwoman", 104, 200);
			game.Do("wait 2");
			// After the first mailbox at (104, 200), 2 letters are left; the next two boxes
			// complete the mission and remove the letters.
			Assert.Contains("objects/number/quantity: 2", game.Screen);
			Walk(game, "/Agents/Postwoman", 116, 200);
			Walk(game, "/Agents/Postwoman", 128, 200);
			game.Do("wait 2");
			Assert.Contains("/Canvas/EventGUI/RewardGUI/reward2: Mission completed.", game.Screen);
			Assert.Null(GameObject.Find("/Agents/Postwoman/letters"));
		}
	}

	[Fact]
	public void ThiefCaughtByPoliceAndJailed()
	{
		using (Game game = Play(Game.After(4, 1000, "Police Station_enabled=1", "Policeman_enabled=1", "Policewoman_enabled=1")))
		{
			Offer(game, "A thief is loose");
			Transform thief = GameObject.Find("/PNJs/Thief").transform;
			game.Do("tap /Agents/Policeman", "wait 1");
			// Walks toward the thief's current spot up to 10 times, stopping once the thief is no
			// longer a direct child of PNJs.
			for (int i = 0; i < 10 && thief.parent.name == "PNJs"; i++)
				Walk(game, "/Agents/Policeman", thief.position.x, thief.position.z);
			game.Do("wait 2");
			// Catching the thief pays 10 at once.
			Assert.Equal(1010, Game.Coins);
			// Once the thief is taken to (124, 106), the mission completes; the thief is
			// deactivated and returned under PNJs.
			Walk(game, "/Agents/Policeman", 124, 106);
			game.Do("wait 4");
			Assert.Contains("/Canvas/EventGUI/RewardGUI/reward2: Mission completed.", game.Screen);
			Assert.False(thief.gameObject.activeSelf);
			Assert.Equal("PNJs", thief.parent.name);
		}
	}

	[Fact]
	public void InjuredChildCarriedByBothDoctorsToTheHospitalEachTime()
	{
		using (Game game = Play(Game.After(4, 1000, "Hospital_enabled=1", "Doctorman_enabled=1", "Doctorwoman_enabled=1", "population=4000")))
		{
			// Runs the mission twice, so it must be offered and completed again after a first
			// success.
			for (int round = 1; round <= 2; round++)
			{
				Offer(game, "A child is hurt!");
				game.Do("tap /Agents/Doctorman", "wait 1");
				// Doctorman goes first to (124, 124); then doctorwoman goes to (126, 126.5) and on
				// to (150, 112.5).
				Walk(game, "/Agents/Doctorman", 124, 124);
				game.Do("tap /Agents/Doctorwoman", "wait 1");
				Walk(game, "/Agents/Doctorwoman", 126, 126.5f);
				Walk(game, "/Agents/Doctorwoman", 150, 112.5f);
				game.Do("wait 5");
				Assert.Contains("/Canvas/EventGUI/RewardGUI/reward2: Mission completed.", game.Screen);
				Assert.Null(GameObject.Find("/PNJs/Injured"));
				game.Do(collect, "wait 20");
				// Each collected reward adds 25: 1025 after round 1 and 1050 after round 2.
				Assert.Equal(1000 + 25 * round, Game.Coins);
			}
		}
	}
}
