/*
 * Plays the pilot's race and the coin-pack purchase end to end through Game, which takes scripted
 * commands such as "wait", "click" and "tap", and whose Screen string lists object paths with
 * their texts. Each test opens a town past tutorial 4 with 300 coins. The race tests go through
 * MeetThePilot and Drive, then check coins and which objects are active. The paying-market test
 * points http_proxy at a local StatsServer, so the game's stats requests arrive in stats.Forms.
 */
using System;
using System.Globalization;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class RaceAndCoinsTests
{
	static readonly string[] town = { "Water system_enabled=1", "Electric system_enabled=1", "Van_enabled=1" };
	static bool Shown(string path) { GameObject g = GameObject.Find(path); return g != null && g.activeInHierarchy; }

	// Waits for the pilot's bubble, then walks the worker to the pilot.
	static void MeetThePilot(Game game)
	{
		game.Do("wait 3", "click /Canvas/TitleGUI/start");
		for (int i = 0; i < 130 && !Shown("/Semaforos/pilot/Race_bubble"); i++)
			game.Do("wait 1");
		Assert.True(Shown("/Semaforos/pilot/Race_bubble"));
		game.Do("tap /Agents/Workerman", "wait 1", "tap 120 0 152", "wait 15");
	}

	// Drives the player's race car through the points, tapping the ground a few metres ahead as the camera follows it, until the race ends.
	static void Drive(Game game, params float[] xz)
	{
		// xz is read as flat x,z pairs, so t steps by two. Each target gets at most 60 taps of 0.3
		// game seconds, and then Drive moves on to the next pair even if the car has not arrived.
		for (int t = 0; t < xz.Length; t += 2)
			for (int i = 0; i < 60; i++)
			{
				GameObject van = GameObject.Find("/Van(Clone)");
				if (van == null)
					return;
				Vector3 car = van.transform.position, to = new Vector3(xz[t], 0, xz[t + 1]) - new Vector3(car.x, 0, car.z);
				if (to.magnitude < 1.5f)
					break;
				// Caps each tap at 6 units ahead along the flat offset. From (110, 92) toward
				// (116, 140) the offset is about 48.4, so p sits 6 units toward the target. Once
				// the offset is under 6 the tap lands on the target itself, and under 1.5 the
				// break above takes the next pair.
				Vector3 p = car + to.normalized * Mathf.Min(6, to.magnitude);
				// InvariantCulture writes the coordinates with a dot as the decimal separator
				// whatever the machine's locale.
				game.Do(string.Format(CultureInfo.InvariantCulture, "tap {0} 0 {1}", p.x, p.z), "wait 0.3");
			}
	}

	[Fact]
	public void RaceWonAgainstThePilotPaysDouble()
	{
		using (Game game = Game.After(4, 300, town))
		{
			MeetThePilot(game);
			string screen = game.Screen;
			Assert.Contains("/Canvas/RaceGUI/title: RACE", screen);
			// The card asks 50 coins. A loss ends at 250 (300 − 50), while the win in this test
			// ends at 400.
			Assert.Contains("/Canvas/RaceGUI/coins: 50", screen);
			game.Do("click /Canvas/RaceGUI/yes", "wait 3");
			Assert.False(Shown("/Agents"));
			Assert.DoesNotContain("/Canvas/MainGUI", game.Screen);
			Assert.False(Shown("/Race/light/light3"));
			game.Do("wait 1.5");
			Assert.True(Shown("/Race/light/light3"));
			// over the start line, round through the check on the far side, back to just short of the start line
			Drive(game, 116, 92, 116, 140, 104, 145, 100, 140, 100, 98, 104, 97);
			// over it just ahead of the competitor's second pass: only the win counts
			Transform rival = GameObject.Find("/Race/competition_car").transform;
			// Waits in 0.1 s steps, up to 400 of them (40 game seconds), until the rival is past x
			// 101 and below z 96, near the line on its second pass. The tap to 116 0 97 then takes
			// the player's car over the line.
			for (int i = 0; i < 400 && !(rival.position.x > 101 && rival.position.z < 96); i++)
				game.Do("wait 0.1");
			game.Do("tap 116 0 97", "wait 5");
			Assert.Contains("/Canvas/MainGUI/coins_text: 400", game.Screen);
			Assert.Equal(400, Game.Coins);
			Assert.False(Shown("/Race"));
			Assert.True(Shown("/Agents/Workerman"));
			Assert.True(Shown("/Vehicles/Van"));
		}
	}

	[Fact]
	public void RaceLostOrRefused()
	{
		using (Game game = Game.After(4, 300, town))
		{
			MeetThePilot(game);
			// Accepting and then not driving for 40 seconds loses the race, which costs only the
			// 50 on the card: 300 → 250.
			game.Do("click /Canvas/RaceGUI/yes", "wait 40");
			Assert.Contains("/Canvas/MainGUI/coins_text: 250", game.Screen);
			Assert.True(Shown("/Agents/Workerman"));
			// the pilot offers a new race later
			for (int i = 0; i < 130 && !Shown("/Semaforos/pilot/Race_bubble"); i++)
				game.Do("wait 1");
			Assert.True(Shown("/Semaforos/pilot/Race_bubble"));
		}
		// a worker without the van
		using (Game game = Game.After(4, 300, town.Take(2).ToArray()))
		{
			MeetThePilot(game);
			Assert.DoesNotContain("/Canvas/RaceGUI", game.Screen);
			Assert.True(Shown("/Semaforos/pilot/Race_bubble"));
		}
	}

	[Fact]
	public void BuyingCoinsTheMarketDoesNotPayForGivesNothing()
	{
		using (Game game = Game.After(4, 300, town))
		{
			game.Do("wait 2", "click /Canvas/MainGUI/add_coins");
			string screen = game.Screen;
			Assert.Contains("/Canvas/AddCoinsGUI/market_items/price1: $", screen);
			Assert.Contains("/Canvas/AddCoinsGUI/market_items/price3: $", screen);
			Assert.DoesNotContain("/Canvas/ParentalGateGUI", screen);
			game.Do("click /Canvas/AddCoinsGUI/market_items/pack1");
			Assert.Contains("/Canvas/AddCoinsGUI/waiting_message/text:", game.Screen);
			game.Do("wait 1");
			Assert.DoesNotContain("/Canvas/AddCoinsGUI", game.Screen);
			Assert.Equal(300, Game.Coins);
		}
	}

	[Fact]
	public void BuyingCoinsAPayingMarketAddsThemAndReportsTheBuyer()
	{
		StatsServer stats = new StatsServer();
		stats.Start(0);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + stats.Port);
		try
		{
			using (Game game = Game.After(4, 300, town))
			{
				game.Do("wait 2", "click /Canvas/MainGUI/add_coins");
				SoomlaStore.market_pays = true;
				game.Do("click /Canvas/AddCoinsGUI/market_items/pack2", "wait 1");
				Assert.Contains("/Canvas/MainGUI/coins_text: 5300", game.Screen);
				Assert.DoesNotContain("/Canvas/AddCoinsGUI", game.Screen);
				// Stats requests travel over real HTTP in wall-clock time, so each step sleeps 20
				// ms as well as advancing the game 0.1 s. There are at most 100 steps before the
				// assert.
				for (int i = 0; i < 100 && !stats.Forms.Any(f => f["action"] == "buyer_user"); i++)
				{
					System.Threading.Thread.Sleep(20);
					game.Do("wait 0.1");
				}
				Assert.Contains(stats.Forms, f => f["action"] == "buyer_user");
				Assert.Equal(5300, Game.Coins);
			}
		}
		finally
		{
			// Runs even when an assert fails, so later tests do not start with the proxy variable
			// pointing at this server.
			Environment.SetEnvironmentVariable("http_proxy", null);
			stats.Stop();
		}
	}
}
