/*
 * Checks the town HUD and the purchases made from it. Improvements change appeal and cleanliness,
 * houses add population with citizens and cars, and special buildings bring their characters and
 * unlock vehicles. Vehicles can also be bought and upgraded. Town builds a player past tutorial 4
 * with the water and electric systems and 700 people, clicks Start and returns the running Game.
 * Each test then clicks through the BuyGUI and UrbanGUI windows and reads back Screen text,
 * sprites, text colours, PlayerPrefs and Game.Coins.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 7-10: the town's stats HUD, buying houses and special buildings, improvements.
public class TownTests
{
	/// <summary>
	/// Path prefixes for the main HUD, the buy window and the improvement list's items, joined with
	/// item names in the asserts.
	/// </summary>
	const string M = "/Canvas/MainGUI/", B = "/Canvas/BuyGUI/", L = "/Canvas/UrbanGUI/improvements/items/itemsScroll/";

	// A returning player past tutorial 4 (with its systems and its two houses' 700 people), the title's Start clicked.
	static Game Town(int coins, params string[] prefs)
	{
		string[] all = new string[prefs.Length + 3];
		all[0] = "Water system_enabled=1";
		all[1] = "Electric system_enabled=1";
		all[2] = "population=700";
		// Caller prefs go after the three defaults. Tests that pass population=600 see 600 on the
		// HUD, so a later entry for the same key wins over population=700.
		prefs.CopyTo(all, 3);
		Game game = Game.After(4, coins, all);
		game.Do("wait 3", "click /Canvas/TitleGUI/start", "wait 2");
		return game;
	}

	static string Sprite(string path) { return GameObject.Find(path).GetComponent<Image>().sprite.name; }
	static bool Shown(string path) { return GameObject.Find(path) != null; }
	/// <summary>
	/// A text counts as red when its green channel is below 0.2; the tests use this to recognise an
	/// unaffordable price.
	/// </summary>
	static bool Red(string path) { return GameObject.Find(path).GetComponent<Text>().color.g < 0.2f; }

	// The lit slots of a HUD bar.
	static int Lit(string bar)
	{
		int n = 0;
		// Counts the Images under the bar whose sprite is named rect2; slots with another sprite
		// or none count as unlit.
		foreach (Image slot in GameObject.Find(M + bar).GetComponentsInChildren<Image>())
			if (slot.sprite != null && slot.sprite.name == "rect2") n++;
		return n;
	}

	[Fact]
	public void OtherImprovementRaisesAppealAndTheHudFollows()
	{
		using (Game game = Town(120, "appeal=50", "cleanning=50", "population=600"))
		{
			string screen = game.Screen;
			Assert.Contains(M + "coins_text: 120", screen);
			Assert.Contains(M + "population_text: 600", screen);
			Assert.Equal("normal", Sprite(M + "appeal_icon"));
			// The asserted pairs are appeal 50 → 2 slots and 90 → 4, and, in the bus test,
			// cleanliness 100 → 5.
			Assert.Equal(2, Lit("appeal_bar"));
			Assert.Equal(2, Lit("cleanning_bar"));

			screen = game.Do("click " + M + "improves_button", "click " + M + "submenu/others", "screen");
			Assert.Contains(L + "item4/title_name: Green areas", screen);
			Assert.Contains(L + "item4/price: 100", screen);
			Assert.Contains("[button] " + L + "item4/Buy_Button", screen);
			Assert.DoesNotContain("[button] " + L + "item1/Buy_Button", screen); // the water system is bought
			Assert.False(Shown("/Scenario/Green zones"));

			// Green areas cost 100, so coins go 120 → 20. The list closes, and appeal goes from 50
			// to 90, which turns the icon happy.
			screen = game.Do("click " + L + "item4/Buy_Button", "wait 0.3", "screen");
			Assert.Contains(M + "coins_down/text: -100", screen);
			Assert.Contains(M + "coins_text: 20", screen);
			Assert.DoesNotContain(L, screen);
			Assert.True(Shown("/Scenario/Green zones"));
			Assert.Equal(90, PlayerPrefs.GetInt("appeal"));
			Assert.Equal(1, PlayerPrefs.GetInt("Green zones_enabled"));
			Assert.Equal("happy", Sprite(M + "appeal_icon"));
			Assert.Equal(4, Lit("appeal_bar"));

			// too poor for the litter bins (30): red price, no buy button
			screen = game.Do("wait 2", "click " + M + "improves_button", "click " + M + "submenu/others", "screen");
			// Two seconds later the -100 float is gone, and 20 coins is below the litter bins' 30.
			Assert.DoesNotContain(M + "coins_down/text", screen);
			Assert.Contains(L + "item3/price: 30", screen);
			Assert.DoesNotContain("[button] " + L + "item3/Buy_Button", screen);
			Assert.True(Red(L + "item3/price"));
		}
	}

	/// <summary>
	/// Checks both sides of the two thresholds: below 30 is sad, 30 to 69 is normal, 70 and up is
	/// happy.
	/// </summary>
	[Theory]
	[InlineData(29, "sad")]
	[InlineData(30, "normal")]
	[InlineData(69, "normal")]
	[InlineData(70, "happy")]
	public void MoodIconFollowsAppeal(int appeal, string icon)
	{
		using (Town(0, "appeal=" + appeal))
			Assert.Equal(icon, Sprite(M + "appeal_icon"));
	}

	[Fact]
	public void BuyingAHouseBringsPeopleCitizensAndCars()
	{
		using (Game game = Town(1000, "population=600"))
		{
			// At 600 people there is one citizen and no car.
			Assert.True(Shown("/PNJs/Citizien 1"));
			Assert.False(Shown("/PNJs/Citizien 2"));
			Assert.False(Shown("/Vehicles/Car1"));
			Assert.False(Shown("/Scenario/Houses/House4"));
			string screen = game.Do("click /Scenario/Houses/buy_house(Clone)[3]", "screen"); // House4, big and poor: 500 coins, 800 people
			Assert.Contains(B + "buy_house/price: 500", screen);
			Assert.Contains(B + "buy_house/descrip: Do you want to buy this house?", screen);
			screen = game.Do("click " + B + "buy_house/ok", "wait 1", "screen");
			Assert.Contains(M + "coins_text: 500", screen);
			// House4 costs 500 and adds 800 people: coins 1000 → 500 and population 600 → 1400.
			// That gives 3 citizens (1400 / 400 = 3.5) and 1 car (1400 / 1000 = 1.4).
			Assert.Contains(M + "population_text: 1400", screen);
			Assert.DoesNotContain(B, screen);
			Assert.DoesNotContain("buy_house(Clone)[7]", screen);
			Assert.True(Shown("/Scenario/Houses/House4"));
			Assert.Equal(1, PlayerPrefs.GetInt("House4_bought"));
			Assert.True(Shown("/PNJs/Citizien 3")); // one citizen per 400 people
			Assert.False(Shown("/PNJs/Citizien 4"));
			Assert.True(Shown("/Vehicles/Car1")); // one car per 1000
			Assert.False(Shown("/Vehicles/Car2"));
		}
	}

	[Fact]
	public void TooPoorCannotBuyBuildings()
	{
		using (Game game = Town(240))
		{
			// 240 coins is short of both House2 (300) and the gas station (250). Both windows show
			// the price in red with no ok button, and coins stay at 240.
			string screen = game.Do("click /Scenario/Houses/buy_house(Clone)[1]", "screen"); // House2: 300
			Assert.Contains(B + "buy_house/price: 300", screen);
			Assert.Contains(B + "buy_house/descrip: You don't have enough coins", screen);
			Assert.DoesNotContain("[button] " + B + "buy_house/ok", screen);
			Assert.True(Red(B + "buy_house/price"));

			screen = game.Do("click " + B + "buy_house/close", "click /Scenario/buy_special_building(Clone)", "screen"); // Gas Station: 250
			Assert.Contains(B + "buy_special_building/price: 250", screen);
			Assert.DoesNotContain("[button] " + B + "buy_special_building/ok", screen);
			Assert.True(Red(B + "buy_special_building/price"));
			Assert.Equal(240, Game.Coins);
		}
	}

	[Fact]
	public void HospitalAndPoliceStationEnableTheirPeopleAndUnlockTheirVehicles()
	{
		using (Game game = Town(850))
		{
			Assert.False(Shown("/Agents/Doctorwoman"));
			string screen = game.Do("click /Scenario/buy_special_building(Clone)[1]", "screen");
			Assert.Contains(B + "buy_special_building/title: Hospital", screen);
			Assert.Contains(B + "buy_special_building/price: 250", screen);
			Assert.Equal("Hospital", Sprite(B + "buy_special_building/building"));
			Assert.Equal("Doctorwoman", Sprite(B + "buy_special_building/character"));
			// The hospital costs 250, so coins go 850 → 600. After 20 seconds the doctors'
			// greeting is typed and both doctors are active.
			screen = game.Do("click " + B + "buy_special_building/ok", "wait 20", "screen");
			Assert.Contains(M + "coins_text: 600", screen);
			Assert.Contains("/Canvas/HelperGUI/dialog1/text: Hi, we're the doctors!", screen);
			Assert.True(Shown("/Scenario/Hospital"));
			Assert.True(Shown("/Agents/Doctorman"));
			Assert.True(Shown("/Agents/Doctorwoman"));

			// With the hospital bought, the same index [1] leads to the police station, and its ok
			// brings the police agents.
			game.Do("click /Scenario/buy_special_building(Clone)[1]", "click " + B + "buy_special_building/ok", "wait 1");
			Assert.True(Shown("/Agents/Policeman"));
			Assert.True(Shown("/Agents/Policewoman"));
			screen = game.Do("click " + M + "improves_button", "click " + M + "submenu/vehicles", "screen");
			Assert.Contains(L + "item3/title_name: Police car", screen);
			Assert.DoesNotContain(L + "item3/lock", screen);
			Assert.DoesNotContain(L + "item4/lock", screen); // the ambulance
			Assert.Contains("[button] " + L + "item3/Buy_Button", screen);
		}
	}

	[Fact]
	public void RestaurantStartsTutorialFive()
	{
		using (Game game = Town(300))
		{
			// With 300 coins the restaurant at index [4] can be bought. Ten seconds later tutorial
			// 5 is current and both chefs are active.
			string screen = game.Do("click /Scenario/buy_special_building(Clone)[4]", "click " + B + "buy_special_building/ok", "wait 10", "screen");
			Assert.Contains("/Canvas/HelperGUI/dialog1/text: Hi, Mayor! I'm the chef", screen);
			Assert.Equal(5, HelperActivity.getInstance().current_tutorial);
			Assert.True(Shown("/Agents/Chefman"));
			Assert.True(Shown("/Agents/Chefwoman"));
			Assert.Equal(1, PlayerPrefs.GetInt("Restaurant_enabled"));
		}
	}

	[Fact]
	public void VehiclesBuyImproveAndLock()
	{
		using (Game game = Town(430, "Van_enabled=1"))
		{
			string screen = game.Do("click " + M + "improves_button", "click " + M + "submenu/vehicles", "screen");
			Assert.Contains(L + "item1/price: 200", screen); // the van's first improvement
			Assert.Contains("[button] " + L + "item1/Improve_Button", screen);
			Assert.Contains(L + "item2/title_name: Fire truck", screen);
			Assert.Contains(L + "item2/price: 150", screen);
			Assert.Contains(L + "item8/title_name: Race car", screen);
			Assert.DoesNotContain("[button] " + L + "item8/Buy_Button", screen);
			Assert.True(Red(L + "item8/price"));

			screen = game.Do("click " + L + "item3/lock", "wait 1", "screen");
			Assert.Contains("/Canvas/UrbanGUI/dialog/text: Buy the police station to unlock the police car.", screen);
			Assert.DoesNotContain("[button] " + L + "item3/Buy_Button", screen);

			// The van's first improvement costs 200, taking coins 430 → 230 and the van to level
			// 1. The next level costs 300, more than is left, so its button is gone.
			game.Do("click " + L + "item1/Improve_Button", "wait 1");
			Assert.Equal(230, Game.Coins);
			Assert.Equal(1, PlayerPrefs.GetInt("Van_improve_level"));
			Assert.Equal(80 * 100, GameObject.Find("/Vehicles/Van").GetComponent<carController>().Max_fuel_value); // fuel 60 + 20

			screen = game.Do("click " + M + "improves_button", "click " + M + "submenu/vehicles", "screen");
			Assert.Contains(L + "item1/price: 300", screen); // next level
			Assert.DoesNotContain("[button] " + L + "item1/Improve_Button", screen);
			Assert.False(Shown("/Agents/Fireman"));
			// The fire truck costs 150, taking coins 230 → 80, and it brings the fire agents.
			game.Do("click " + L + "item2/Buy_Button", "wait 1");
			Assert.Equal(80, Game.Coins);
			Assert.True(Shown("/Vehicles/Firetruck"));
			Assert.True(Shown("/Agents/Fireman"));
			Assert.True(Shown("/Agents/Firewoman"));
		}
	}

	[Fact]
	public void BusShowsItsStopAndCleansTheTown()
	{
		using (Game game = Town(300, "cleanning=50"))
		{
			Assert.True(Shown("/Scenario/Roads/Bus_zone1/NoBus"));
			// The bus takes all 300 coins. Its stop replaces the NoBus markers, and cleanliness
			// rises from 50.
			game.Do("click " + M + "improves_button", "click " + M + "submenu/vehicles", "click " + L + "item6/Buy_Button", "wait 1");
			Assert.Equal(0, Game.Coins);
			Assert.True(Shown("/Vehicles/Bus"));
			Assert.True(Shown("/Scenario/Roads/Bus_zone1/Bus"));
			Assert.False(Shown("/Scenario/Roads/Bus_zone2/NoBus"));
			Assert.Equal(100, PlayerPrefs.GetInt("cleanning")); // clamped
			Assert.Equal(5, Lit("cleanning_bar"));
		}
	}
}
