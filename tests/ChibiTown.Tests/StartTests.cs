/*
 * Covers start-up, the title and options screens, data reset, the rate prompt, rewards at start
 * and the forms sent to the stats service. Each test builds a Game, either empty or past a given
 * tutorial with coins and prefs. It drives the game with scripted commands and checks its Screen
 * text, PlayerPrefs and the Runtime quit and URL records. Restart relaunches on the same prefs,
 * which the rate, rewards and stats tests rely on to count starts and carry flags. WaitFor gives
 * real HTTP replies from the local StatsServer time to arrive.
 */
using System;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class StartTests
{
	static readonly string[] town = { "Water system_enabled=1", "Electric system_enabled=1", "music=1" };
	static bool Shown(string path) { GameObject g = GameObject.Find(path); return g != null && g.activeInHierarchy; }
	/// <summary>
	/// Whole seconds since the Unix epoch in UTC, the unit of the House*_last_time prefs written
	/// and checked below.
	/// </summary>
	static int Now { get { return (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds; } }

	// Runs the game until the stats stand-in's answer has come back (real HTTP on loopback).
	static void WaitFor(Game game, Func<bool> done)
	{
		// Sleeps 20 ms of real time per step besides the 0.1 s of game time, because the reply
		// arrives over real HTTP outside game time. It gives up after 100 steps and leaves the
		// verdict to the caller's asserts.
		for (int i = 0; i < 100 && !done(); i++)
		{
			System.Threading.Thread.Sleep(20);
			game.Do("wait 0.1");
		}
	}

	// The same player starts the game again: quits, then the host launches it on the saved prefs.
	static void Restart(Game game)
	{
		// PlayerPrefs are not cleared here, so values such as App_rated and House1_last_time carry
		// into the next start, as the asserts after each Restart expect.
		game.Do("quit");
		Runtime.Reset();
		Host.Start();
	}

	[Fact]
	public void FirstStartLoadsTheTownAndTypesTutorialOne()
	{
		using (Game game = new Game())
		{
			// At 0.04 s the loading text reads 0%, and by 0.14 s it reads 100%. Five seconds later
			// the title is gone and the helper greets the player with the Start button shown.
			game.Do("wait 0.04");
			Assert.Contains("/MainTitle/loading_text: Loading 0%", game.Screen);
			game.Do("wait 0.1");
			Assert.Contains("/MainTitle/loading_text: Loading 100%", game.Screen);
			game.Do("wait 5");
			string screen = game.Screen;
			Assert.DoesNotContain("/MainTitle", screen);
			Assert.Contains("/Canvas/HelperGUI/dialog1/text: Hello", screen);
			Assert.Contains("[button] /Canvas/TitleGUI/start", screen);
			Assert.DoesNotContain("/Canvas/promo", screen);
			Assert.Equal(1, PlayerPrefs.GetInt("firstInit"));
			Assert.Equal(1, PlayerPrefs.GetInt("music"));
			Assert.Equal("EN", PlayerPrefs.GetString("lang"));
			Assert.True(SoomlaStore.Initialized);
			Assert.True(SoundManagerActivity.getInstance().IsPlayingMusic(SoundManagerActivity.ambience));
			Assert.Equal(1f, AudioListener.volume);
			game.Do("click /Canvas/TitleGUI/start", "wait 1");
			Assert.DoesNotContain("/Canvas/TitleGUI/start", game.Screen);
		}
	}

	[Fact]
	public void ReturningPlayerSeesTheStatsAndThePromoAndEscapeQuits()
	{
		// Appending music=0 starts the game muted (volume 0). The coins HUD is absent at 0.5 s and
		// shows 300 by 1.5 s.
		using (Game game = Game.After(4, 300, town.Append("music=0").ToArray()))
		{
			game.Do("wait 0.5");
			Assert.DoesNotContain("coins_text", game.Screen);
			game.Do("wait 1");
			string screen = game.Screen;
			Assert.Contains("/Canvas/MainGUI/coins_text: 300", screen);
			Assert.Contains("/Canvas/MainGUI/population_text: 0", screen);
			Assert.DoesNotContain("/Canvas/HelperGUI", screen);
			Assert.Equal(0f, AudioListener.volume);
			game.Do("click /Canvas/promo");
			Assert.Single(Runtime.opened_urls);
			Assert.StartsWith("market://details?id=", Runtime.opened_urls[0]);
			Assert.False(Shown("/Canvas/promo"));
			game.Do("key escape");
			Assert.True(Runtime.quit);
		}
		// Left alone, the promo is shown at 2 s and is gone by 7 s.
		using (Game game = Game.After(4, 300, town))
		{
			game.Do("wait 2");
			Assert.Contains("[button] /Canvas/promo", game.Screen);
			game.Do("wait 5");
			Assert.DoesNotContain("/Canvas/promo", game.Screen);
		}
	}

	[Fact]
	public void OptionsSwitchLanguageAndMusic()
	{
		using (Game game = Game.After(4, 300, town))
		{
			game.Do("wait 2", "click /Canvas/MainGUI/options");
			Assert.Contains("/Canvas/OptionsGUI/title: OPTIONS", game.Screen);
			Assert.True(Shown("/Canvas/OptionsGUI/EN/enable"));
			game.Do("click /Canvas/OptionsGUI/ES");
			string screen = game.Screen;
			Assert.Contains("/Canvas/OptionsGUI/title: OPCIONES", screen);
			Assert.Contains("/Canvas/OptionsGUI/music: Música", screen);
			Assert.True(Shown("/Canvas/OptionsGUI/ES/enable"));
			Assert.False(Shown("/Canvas/OptionsGUI/EN/enable"));
			game.Do("click /Canvas/OptionsGUI/CA");
			Assert.Contains("/Canvas/OptionsGUI/title: OPCIONS", game.Screen);
			Assert.Equal("CA", PlayerPrefs.GetString("lang"));
			// The language chosen in options also reaches other windows: after switching to CA,
			// the add-coins pack button reads COMPRAR.
			game.Do("click /Canvas/OptionsGUI/close", "click /Canvas/MainGUI/add_coins");
			Assert.Contains("/Canvas/AddCoinsGUI/market_items/pack1/text: COMPRAR", game.Screen);
			game.Do("click /Canvas/AddCoinsGUI/close", "click /Canvas/MainGUI/options");
			Assert.Contains("[toggle on] /Canvas/OptionsGUI/music_toggle", game.Screen);
			game.Do("click /Canvas/OptionsGUI/music_toggle");
			Assert.Equal(0f, AudioListener.volume);
			Assert.Equal(0, PlayerPrefs.GetInt("music"));
			game.Do("click /Canvas/OptionsGUI/close", "click /Canvas/MainGUI/options");
			Assert.Contains("[toggle off] /Canvas/OptionsGUI/music_toggle", game.Screen);
			game.Do("click /Canvas/OptionsGUI/music_toggle");
			Assert.Equal(1f, AudioListener.volume);
			Assert.Equal(1, PlayerPrefs.GetInt("music"));
		}
	}

	[Fact]
	public void ResetClearsTheDataButKeepsTheUserIdAndQuits()
	{
		using (Game game = Game.After(4, 300, town))
		{
			game.Do("wait 2");
			// With first_session_send at "true", the reset keeps id_user 777. It also drops
			// tutorial1 and coins to 0 and quits the game.
			PlayerPrefs.SetString("id_user", "777");
			PlayerPrefs.SetString("first_session_send", "true");
			game.Do("click /Canvas/MainGUI/options", "click /Canvas/OptionsGUI/reset");
			Assert.True(Runtime.quit);
			Assert.Equal("777", PlayerPrefs.GetString("id_user"));
			Assert.Equal(0, PlayerPrefs.GetInt("tutorial1"));
			Assert.Equal(0, Game.Coins);
		}
		using (Game game = Game.After(4, 300, town))
		{
			game.Do("wait 2");
			// With first_session_send empty, the same reset also clears id_user to an empty
			// string.
			PlayerPrefs.SetString("first_session_send", "");
			game.Do("click /Canvas/MainGUI/options", "click /Canvas/OptionsGUI/reset");
			Assert.Equal("", PlayerPrefs.GetString("id_user"));
		}
	}

	[Fact]
	public void RatePromptOnTheSixthStartAfterTutorialFour()
	{
		// ini_game_count=5 makes this the sixth start, which shows the prompt. After "yes" the
		// rate URL is opened, App_rated becomes 1 and the next start shows nothing.
		using (Game game = Game.After(4, 300, town.Append("ini_game_count=5").ToArray()))
		{
			game.Do("wait 2");
			Assert.Contains("/Canvas/RateGUI/message: Do you like ChibiTown?", game.Screen);
			game.Do("click /Canvas/RateGUI/yes", "wait 1.5");
			Assert.Contains("market://details?id=com.Milaza.ChibiTown", Runtime.opened_urls);
			Assert.DoesNotContain("/Canvas/RateGUI", game.Screen);
			Assert.Equal(1, PlayerPrefs.GetInt("App_rated"));
			Restart(game);
			game.Do("wait 2");
			Assert.DoesNotContain("/Canvas/RateGUI", game.Screen);
		}
		using (Game game = Game.After(4, 300, town.Append("ini_game_count=5").ToArray()))
		{
			game.Do("wait 2", "click /Canvas/RateGUI/later");
			Assert.DoesNotContain("/Canvas/RateGUI", game.Screen);
			// After "later", three more starts run and only the third (start == 6) shows the
			// prompt, now with a never button. So "later" puts the prompt off by three starts.
			for (int start = 4; start <= 6; start++)
			{
				Restart(game);
				game.Do("wait 2");
				Assert.Equal(start == 6, game.Screen.Contains("[button] /Canvas/RateGUI/never"));
			}
			game.Do("click /Canvas/RateGUI/never");
			Restart(game);
			game.Do("wait 2");
			Assert.DoesNotContain("/Canvas/RateGUI", game.Screen);
		}
		// With only tutorial 3 done, even a count of 9 shows no prompt.
		using (Game game = Game.After(3, 300, town.Append("ini_game_count=9").ToArray()))
		{
			game.Do("wait 2");
			Assert.DoesNotContain("/Canvas/RateGUI", game.Screen);
		}
	}

	[Fact]
	public void RewardsAtStartListTheReadyHousesAndCollectThem()
	{
		// House3_last_time is set to the current time, so only House1 and House2 are listed.
		// Collecting gives 300 + 20 + 30 = 350.
		using (Game game = Game.After(4, 300, town.Concat(new[] { "House1_bought=1", "House2_bought=1", "House3_bought=1", "House3_last_time=" + Now }).ToArray()))
		{
			game.Do("wait 2");
			string screen = game.Screen;
			Assert.Contains("/Canvas/RewardsGUI/coins: House1: +20 / House2: +30 /", screen);
			Assert.DoesNotContain("House3", screen);
			game.Do("click /Canvas/RewardsGUI/collect", "wait 2");
			Assert.DoesNotContain("/Canvas/RewardsGUI", game.Screen);
			Assert.Equal(350, Game.Coins);
			Restart(game);
			game.Do("wait 2");
			Assert.DoesNotContain("/Canvas/RewardsGUI", game.Screen);
			// Collecting stamped House1_last_time with the current time, within the last minute,
			// and the restart right after lists no rewards.
			Assert.InRange(PlayerPrefs.GetInt("House1_last_time"), Now - 60, Now);
		}
		// A player past only tutorial 3 gets no rewards at start, even with a bought house.
		using (Game game = Game.After(3, 300, town.Append("House1_bought=1").ToArray()))
		{
			game.Do("wait 2");
			Assert.DoesNotContain("/Canvas/RewardsGUI", game.Screen);
		}
	}

	// Tutorial 2 played through: the worker to the broken streetlight, the screwdriver from the inventory, the repair, the last messages.
	static readonly string[] repair_tutorial = { "wait 3", "click /Canvas/TitleGUI/start", "wait 3", "tap /Agents/Workerman", "wait 1", "tap 136 0 196", "wait 20",
		"click /Canvas/HelperGUI/dialog1", "wait 20", "click /Canvas/HelperGUI/dialog1", "wait 20", "click /Canvas/MainGUI/Characters/objects", "wait 1",
		"click /Canvas/InventoryGUI/inventory/items/itemsScroll/item1", "wait 20", "tap 140 0 200", "wait 20", "click /Canvas/HelperGUI/dialog1", "wait 20",
		"click /Canvas/HelperGUI/dialog1", "wait 20", "click /Canvas/HelperGUI/dialog1", "wait 20", "click /Canvas/HelperGUI/dialog1", "wait 1" };

	[Fact]
	public void StatsServiceHearsNewUserThenSessions()
	{
		StatsServer stats = new StatsServer();
		stats.Start(0);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + stats.Port);
		try
		{
			using (Game game = new Game())
			{
				// A fresh game sends exactly one new_user form carrying the id_user saved in
				// prefs. Once that form is answered, first_session_send becomes "true".
				WaitFor(game, () => PlayerPrefs.GetString("first_session_send") == "true");
				Assert.Equal(new[] { "new_user" }, stats.Forms.Select(f => f["action"]));
				Assert.Equal(PlayerPrefs.GetString("id_user"), stats.Forms[0]["id_user"]);
				Assert.Equal("true", PlayerPrefs.GetString("first_session_send"));
				Restart(game);
				// The restarted game sends new_session with the same id_user, so the id survives
				// between starts.
				WaitFor(game, () => stats.Forms.Count > 1);
				Assert.Equal(new[] { "new_user", "new_session" }, stats.Forms.Select(f => f["action"]));
				Assert.Equal(stats.Forms[0]["id_user"], stats.Forms[1]["id_user"]);
			}
			using (Game game = Game.After(1, 300, town))
			{
				// Playing tutorial 2 through yields a single tutorial_completed form with
				// id_tutorial 2.
				game.Do(repair_tutorial);
				WaitFor(game, () => stats.Forms.Any(f => f["action"] == "tutorial_completed"));
				Assert.Equal("2", stats.Forms.Single(f => f["action"] == "tutorial_completed")["id_tutorial"]);
			}
			// With the server stopped and the proxy still pointing at it, a fresh start gets no
			// answer and first_session_send stays empty.
			stats.Stop();
			using (Game game = new Game())
			{
				game.Do("wait 2");
				Assert.Equal("", PlayerPrefs.GetString("first_session_send"));
			}
			// unanswered past tutorial 1, the next start asks again for the same user
			using (Game game = Game.After(1, 300, town))
			{
				game.Do("wait 2");
				string id_user = PlayerPrefs.GetString("id_user");
				Restart(game);
				game.Do("wait 2");
				Assert.Equal(id_user, PlayerPrefs.GetString("id_user"));
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("http_proxy", null);
			stats.Stop();
		}
	}
}
