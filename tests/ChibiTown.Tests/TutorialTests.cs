// Jobs 2-6: the five tutorials, each from its start to its end flag and the start of the next, through the player's actions.
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// dialog is the helper's main dialog that Next clicks. others is the item prefix of the
	/// improvement lists and is used for the vehicles list too.
	/// </summary>
	const string dialog = "/Canvas/HelperGUI/dialog1", others = "/Canvas/UrbanGUI/improvements/items/itemsScroll/";
	// what tutorial 1 leaves saved: the services and the two houses
	static readonly string[] after1 = { "Water system_enabled=1", "Electric system_enabled=1", "population=700", "House1_bought=1", "House2_bought=1" };

	/// <summary>
	/// Returns the same game so the start can happen inside a using header.
	/// </summary>
	static Game Start(Game game)
	{
		game.Do("wait 3", "click /Canvas/TitleGUI/start");
		return game;
	}

	// Waits for the helper to finish typing; its dialog shows the language text of that step, never a bare key.
	static string Says(Game game, string key, int dialog_type = 1)
	{
		// Thirty seconds lets the helper finish typing. The trailing newline in the expected line
		// makes the text match in full, not just as a prefix.
		game.Do("wait 30");
		string screen = game.Screen;
		Assert.Contains("/Canvas/HelperGUI/dialog" + dialog_type + "/text: " + Language.Get(key, "Helper") + "\n", screen);
		// Fails if any dialog still shows a raw key such as ini_tutorial3 instead of its text.
		Assert.DoesNotMatch(@"dialog\d/text: \w+_tutorial\d", screen);
		return screen;
	}

	// The player clicks the dialog n times, each once its text is typed and its button shows.
	static void Next(Game game, int n = 1)
	{
		// Do returns an empty string when the click lands and a message otherwise. frames is
		// shared by all n clicks, so the 100th one-second wait, counted across them all, fails the
		// test.
		for (int i = 0, frames = 0; i < n; i++)
			while (game.Do("click " + dialog) != "")
			{
				game.Do("wait 1");
				Assert.True(++frames < 100, "the dialog never offers its button");
			}
	}

	static void Improve(Game game, string list, int item)
	{
		game.Do("click /Canvas/MainGUI/improves_button", "click /Canvas/MainGUI/submenu/" + list, "wait 1");
		// Requires the item's buy button to be offered before clicking it, so a missing button
		// fails here rather than as a click on nothing.
		Assert.Contains("[button] " + others + "item" + item + "/Buy_Button\n", game.Screen);
		game.Do("click " + others + "item" + item + "/Buy_Button");
	}

	static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	/// <summary>
	/// Counts the BrittleObject components under path whose b_broken is set.
	/// </summary>
	static int Broken(string path) { return GameObject.Find(path).GetComponentsInChildren<BrittleObject>().Count(b => b.b_broken); }

	[Fact]
	public void TutorialOneTeachesTheBasicsAndStartsTutorialTwo()
	{
		using (Game game = Start(new Game()))
		{
			Says(game, "ini_tutorial1");
			Next(game);
			Says(game, "ini_tutorial2");
			Next(game);
			Says(game, "ini_tutorial3");
			// At this step the dialog has no button, so clicking it returns a message, and the
			// tutorial goes on only once the worker is tapped.
			Assert.Equal("nothing to click at " + dialog + "\n", game.Do("click " + dialog));
			game.Do("tap /Agents/Workerman");
			Says(game, "ini_tutorial4", 2);
			foreach (string point in new[] { "126 0 182", "134 0 188", "126 0 196", "116 0 192", "110 0 184" })
				game.Do("tap " + point, "wait 6");
			// Tapping the five points in turn, six seconds apart, leaves the player at 750 coins.
			Assert.Equal(750, Game.Coins);
			Says(game, "ini_tutorial5");
			game.Do("tap /Agents/Workerman");
			Says(game, "ini_tutorial6");
			game.Do("click /Scenario/Houses/buy_house(Clone)", "click /Canvas/BuyGUI/buy_house/ok");
			Says(game, "ini_tutorial7");
			// The first house brings the population to 500, and the second, below, to 700.
			Assert.Equal(500, Pref("population"));
			Next(game);
			Says(game, "ini_tutorial8");
			int appeal = Pref("appeal");
			Improve(game, "others", 1);
			// Reopens the list after buying item1. item3's button is not yet offered, and item2 is
			// the one bought next.
			game.Do("click /Canvas/MainGUI/improves_button", "click /Canvas/MainGUI/submenu/others", "wait 1");
			Assert.DoesNotContain(others + "item3/Buy_Button", game.Screen);
			game.Do("click " + others + "item2/Buy_Button");
			Says(game, "ini_tutorial9");
			Assert.True(Pref("appeal") > appeal);
			Next(game);
			Says(game, "ini_tutorial10");
			Next(game);
			Says(game, "ini_tutorial11");
			game.Do("click /Scenario/Houses/buy_house(Clone)", "click /Canvas/BuyGUI/buy_house/ok");
			Says(game, "ini_tutorial12");
			Assert.Equal(700, Pref("population"));
			Next(game);
			Assert.Contains("Rubish_bag(Clone)/bag1", Says(game, "ini_tutorial13"));
			int cleaning = Pref("cleanning");
			Improve(game, "others", 3);
			Assert.DoesNotContain("Rubish_bag", Says(game, "ini_tutorial14"));
			Assert.True(Pref("cleanning") > cleaning);
			Next(game);
			Says(game, "ini_tutorial15");
			game.Do("click /Canvas/MainGUI/Characters/map");
			Says(game, "ini_tutorial16");
			Next(game);
			Says(game, "ini_tutorial17");
			// tutorial1 is set only by the last dialog click. The run ends with 120 coins and
			// Streetlight7 broken, ready for tutorial 2.
			Assert.Equal(0, Pref("tutorial1"));
			Next(game);
			Assert.Equal(1, Pref("tutorial1"));
			Assert.Equal(120, Game.Coins);
			Assert.NotNull(GameObject.Find("/Scenario/Electric system/Lights/Streetlight7/broken_icon"));
		}
	}

	[Fact]
	public void TutorialTwoRepairsStreetlightSevenAndStartsTutorialThree()
	{
		using (Game game = Start(Game.After(1, 120, after1)))
		{
			game.Do("wait 3");
			Assert.NotNull(GameObject.Find("/Scenario/Electric system/Lights/Streetlight7/broken_icon"));
			Assert.Contains("/Canvas/MainGUI/arrow/distance: ", game.Screen);
			game.Do("tap /Agents/Workerman", "tap 136 0 196");
			Says(game, "objects_tutorial1");
			Next(game, 2);
			Says(game, "objects_tutorial3", 2);
			game.Do("click /Canvas/MainGUI/Characters/objects");
			Says(game, "objects_tutorial4", 2);
			game.Do("click /Canvas/InventoryGUI/inventory/items/itemsScroll/item1");
			Says(game, "objects_tutorial5", 2);
			game.Do("tap 140 0 200");
			Says(game, "objects_tutorial6");
			Assert.Null(GameObject.Find("/Scenario/Electric system/Lights/Streetlight7/broken_icon"));
			// The repair pays 5 coins: 120 → 125.
			Assert.Equal(125, Game.Coins);
			Next(game, 3);
			Assert.Equal(1, Pref("tutorial2"));
			// Finishing tutorial 2 leaves four broken lights and four broken water-system objects.
			Assert.Equal(4, Broken("/Scenario/Electric system/Lights"));
			Assert.Equal(4, Broken("/Scenario/Water system"));
			Says(game, "vehicle_tutorial1");
		}
	}

	[Fact]
	public void TutorialThreeBuysAndDrivesTheVanAndStartsTheMissions()
	{
		using (Game game = Start(Game.After(2, 125, after1)))
		{
			Says(game, "vehicle_tutorial1");
			Next(game, 2);
			Says(game, "vehicle_tutorial3");
			Improve(game, "vehicles", 1);
			Says(game, "vehicle_tutorial4");
			Assert.Equal(1, Pref("Van_enabled"));
			Next(game, 2);
			Says(game, "vehicle_tutorial6", 2);
			game.Do("tap /Agents/Workerman", "tap /Vehicles/Van/vehicle_mesh");
			// The distance arrow shows at step 7 and is gone by step 8, after the two drives.
			Assert.Contains("/Canvas/MainGUI/arrow/distance: ", Says(game, "vehicle_tutorial7", 2));
			game.Do("tap 125 0 190", "wait 10", "tap 108 0 212", "wait 10");
			Assert.DoesNotContain("/Canvas/MainGUI/arrow/distance: ", Says(game, "vehicle_tutorial8", 2));
			game.Do("tap /Vehicles/Van/vehicle_mesh");
			Says(game, "vehicle_tutorial9");
			Next(game);
			Assert.Equal(1, Pref("tutorial3"));
			Assert.Contains("[button] /Canvas/MainGUI/start_mission\n", Says(game, "mission_tutorial1"));
		}
	}

	[Fact]
	public void TutorialFourRunsTheMerchantMissionAndShowsAddCoins()
	{
		// Tutorial 4 starts from 75 coins with the van already bought.
		using (Game game = Start(Game.After(3, 75, after1.Append("Van_enabled=1").ToArray())))
		{
			Says(game, "mission_tutorial1");
			Assert.NotNull(GameObject.Find("/Scenario/Shop1"));
			Next(game);
			Says(game, "mission_tutorial2");
			Next(game);
			Says(game, "mission_tutorial3");
			Next(game);
			Says(game, "mission_tutorial4", 2);
			game.Do("click /Canvas/MainGUI/start_mission", "click /Canvas/EventGUI/MissionGUI/start");
			game.Do("tap /Agents/Workerman", "tap /Vehicles/Van/vehicle_mesh", "wait 10", "tap 140 0 128", "wait 20", "tap 140 0 170");
			Assert.Contains("/Canvas/EventGUI/RewardGUI/reward2: ", Says(game, "mission_tutorial5"));
			// The add-coins button stays hidden until the last dialog sets tutorial4.
			Assert.DoesNotContain("add_coins", game.Screen);
			Next(game);
			Says(game, "mission_tutorial6");
			Next(game);
			game.Do("wait 1");
			Assert.Equal(1, Pref("tutorial4"));
			Assert.Contains("[button] /Canvas/MainGUI/add_coins\n", game.Screen);
		}
	}

	[Fact]
	public void TutorialFiveCooksAPizzaForTheHungryCitizen()
	{
		const string shop = "/Canvas/ShopGUI/shop/items/itemsScroll/item", pantry = "/Canvas/RestaurantGUI/pantry/item";
		using (Game game = Start(Game.After(4, 0, after1.Concat(new[] { "Van_enabled=1", "Restaurant_enabled=1", "Chefman_enabled=1", "Chefwoman_enabled=1" }).ToArray())))
		{
			Says(game, "restaurant_tutorial1");
			Next(game);
			Says(game, "restaurant_tutorial2");
			// Starting from 0 coins, the player holds 12 by this step.
			Assert.Equal(12, Game.Coins);
			Next(game);
			Says(game, "restaurant_tutorial3");
			game.Do("tap /Agents/Chefwoman", "tap 140 0 170");
			Says(game, "restaurant_tutorial4", 2);
			game.Do("click " + shop + "1", "click " + shop + "2", "click " + shop + "3", "wait 1");
			// Three shop items leave the buy button hidden; the fourth shows it, and buying spends
			// 10: 12 → 2.
			Assert.DoesNotContain("shopping_bag/buy", game.Screen);
			game.Do("click " + shop + "4", "click /Canvas/ShopGUI/shopping_bag/buy");
			Assert.Contains("/Canvas/MainGUI/arrow/distance: ", Says(game, "restaurant_tutorial5"));
			Assert.Equal(2, Game.Coins);
			game.Do("tap 148 0 189");
			Says(game, "restaurant_tutorial6", 2);
			game.Do("click " + pantry + "1", "click " + pantry + "2", "click " + pantry + "3", "click " + pantry + "4", "click /Canvas/RestaurantGUI/cook");
			Says(game, "restaurant_tutorial7");
			game.Do("click /Canvas/MainGUI/Characters/objects", "click /Canvas/InventoryGUI/inventory/items/itemsScroll/item1", "tap /PNJs/Citizien 1");
			Says(game, "restaurant_tutorial8");
			// Serving the cooked item to Citizien 1 pays 15: 2 → 17.
			Assert.Equal(17, Game.Coins);
			Next(game);
			Assert.Equal(1, Pref("tutorial5"));
			Assert.DoesNotContain("/Canvas/HelperGUI/", game.Screen);
		}
	}

	[Fact]
	public void TutorialsWaitForWhatTheyNeed()
	{
		// tutorial 3 waits for 70 coins; a van already bought skips its purchase
		using (Game game = Start(Game.After(2, 60, after1)))
		{
			// At 60 coins the helper stays silent for 30 seconds. The 10 coins given bring the
			// total to 70, and tutorial 3 opens.
			game.Do("wait 30");
			Assert.DoesNotContain("/Canvas/HelperGUI/", game.Screen);
			Soomla.Store.StoreInventory.GiveItem("Coins", 10);
			Says(game, "vehicle_tutorial1");
		}
		// With the van already enabled, the tutorial opens at vehicle_tutorial6 in the second
		// dialog.
		using (Game game = Start(Game.After(2, 60, after1.Append("Van_enabled=1").ToArray())))
			Says(game, "vehicle_tutorial6", 2);
		// tutorial 5 waits for the restaurant
		using (Game game = Start(Game.After(4, 300, after1)))
		{
			// Past tutorial 4 but without the restaurant, no helper dialog opens within 30
			// seconds.
			game.Do("wait 30");
			Assert.DoesNotContain("/Canvas/HelperGUI/", game.Screen);
		}
	}
}
