/*
 * Exercises city life on a town past tutorial 5: the chef buying at the shop and cooking at the
 * restaurant, hungry citizens paying for dishes, and citizens tracking the population. It also
 * covers rubbish bags, traffic lights and jams, and the cat rescue. Town seeds the saved prefs and
 * opens the town. Tests then act through Game.Do and check the Screen text, component fields found
 * by scene path, the coin balance and PlayerPrefs. Long-running behaviour is sampled by polling
 * loops that wait in steps and stop early once the wanted state is seen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Jobs 23, 24, 30-33: shop, restaurant and hungry citizens, rubbish, traffic, cats, citizens.
public class CityLifeTests
{
	/// <summary>
	/// Path prefixes for the shop's item list, the shopping bag and the restaurant window.
	/// </summary>
	const string Shop = "/Canvas/ShopGUI/shop/items/itemsScroll/", Bag = "/Canvas/ShopGUI/shopping_bag/", Rest = "/Canvas/RestaurantGUI/";
	/// <summary>
	/// Dish names in index order. A dish's position here is its index in the chef's saved keys,
	/// and, while every dish is held, it is inventory item index + 1. The names are matched against
	/// the sprite a citizen's state icon shows.
	/// </summary>
	static readonly string[] dishes = { "burguer", "pizza", "taco", "hotdog", "sandwitch", "icecream", "smoothie", "donut", "cake", "juice", "coffee" };

	// A returning player past tutorial 5 (Restaurant, chefs, firemen, rubbish bins bought), on the town after the title.
	static Game Town(params string[] prefs)
	{
		List<string> all = new List<string> { "Water system_enabled=1", "Electric system_enabled=1", "Trashes_enabled=1",
			"Restaurant_enabled=1", "Chefman_enabled=1", "Chefwoman_enabled=1", "Fireman_enabled=1", "Firewoman_enabled=1" };
		// Stocks each of the 11 shop objects at 15, so every shop item starts with 15 units.
		for (int i = 0; i < 11; i++)
			all.Add("shop_objects_" + i + "_quantity=15");
		all.AddRange(prefs);
		// Tutorials 1 to 5 done and 500 coins; the caller's prefs come last, so they override the
		// defaults above.
		Game game = Game.After(5, 500, all.ToArray());
		game.Do("wait 3", "click /Canvas/TitleGUI/start", "wait 2");
		return game;
	}

	static T Find<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	/// <summary>
	/// Polls every citizen under /PNJs, up to 120 times with 5 s waits (600 s of game time), and
	/// returns the first one that is HUNGRY. It returns null if none gets hungry in that time, and
	/// the caller then fails on first use.
	/// </summary>
	static CitizienController Hungry(Game game)
	{
		for (int t = 0; t < 120; t++)
		{
			foreach (CitizienController c in GameObject.Find("/PNJs").GetComponentsInChildren<CitizienController>())
				if (c.citizien_state == CitizienController.CITIZIEN_STATE.HUNGRY)
					return c;
			game.Do("wait 5");
		}
		return null;
	}

	[Fact]
	public void ChefBuysAtTheShopAndCarriesTheBag()
	{
		using (Game game = Town())
		{
			// The chef is walked to the shop at (140, 170). 8 s later the shop window lists item1
			// at 15 and an empty bag priced 0.
			game.Do("tap /Agents/Chefman", "wait 1", "tap 140 0 170", "wait 8");
			Assert.Contains(Shop + "item1/Number/number: 15", game.Screen);
			Assert.Contains(Bag + "price: 0", game.Screen);
			// Five clicks put items 1, 2, 2, 3 and 4 in the bag for a price of 13; item2's shelf
			// count drops once per click, from 15 to 13.
			game.Do("click " + Shop + "item1", "click " + Shop + "item2", "click " + Shop + "item2", "click " + Shop + "item3", "click " + Shop + "item4");
			Assert.Contains(Bag + "price: 13", game.Screen);
			Assert.Contains(Shop + "item2/Number/number: 13", game.Screen);
			// Clicking item2 in the bag takes one back out, bringing the price from 13 to 10.
			game.Do("click " + Bag + "items/itemsScroll/item2");
			Assert.Contains(Bag + "price: 10", game.Screen);
			// Buying closes the shop, charges 500 − 10 = 490 coins and gives the chef the bag
			// object. It also saves the stock: item2 is shop object 1, so 15 − 2 + 1 = 14.
			game.Do("click " + Bag + "buy", "wait 2");
			Assert.DoesNotContain("/Canvas/ShopGUI", game.Screen);
			Assert.Equal(490, Game.Coins);
			Assert.True(Find<ChefController>("/Agents/Chefman").shopping_bag_GO.activeSelf);
			Assert.Equal(14, PlayerPrefs.GetInt("shop_objects_1_quantity"));
		}
	}

	[Fact]
	public void LowStockShowsTheAdviceAndTheChargeAndKeepsTheShopShut()
	{
		// Shop object 0 starts at 2, so one purchase leaves 1 and brings up the empty-shop advice
		// and a charge object.
		using (Game game = Town("shop_objects_0_quantity=2"))
		{
			ShopController shop = Find<ShopController>("/Scenario/Shop1");
			Assert.False(shop.empty_shop_advice.activeSelf);
			game.Do("tap /Agents/Chefman", "wait 1", "tap 140 0 170", "wait 8", "click " + Shop + "item1", "click " + Bag + "buy", "wait 1");
			Assert.True(shop.empty_shop_advice.activeSelf);
			Assert.True(shop.charge.activeSelf);
			// The chef goes to the restaurant, closes its window and comes back; the shop window
			// must then stay shut and the low-stock message show instead.
			game.Do("tap 148 0 189", "wait 8", "click " + Rest + "close", "wait 1", "tap 140 0 170", "wait 8");
			Assert.DoesNotContain("/Canvas/ShopGUI", game.Screen);
			Assert.Contains("Our shelves", game.Screen);
		}
	}

	[Fact]
	public void RestaurantTakesTheBagAndCooksOnlyRightRecipes()
	{
		using (Game game = Town())
		{
			game.Do("tap /Agents/Chefman", "wait 1", "tap 140 0 170", "wait 8");
			foreach (int item in new[] { 1, 2, 3, 4, 5 })
				game.Do("click " + Shop + "item" + item);
			// Buying items 1 to 5 and walking to the restaurant at (148, 189) empties the bag into
			// the pantry, one of each.
			game.Do("click " + Bag + "buy", "wait 2", "tap 148 0 189", "wait 8");
			string screen = game.Screen;
			Assert.Contains(Rest + "pantry/item5/Number/number: 1", screen);
			Assert.False(Find<ChefController>("/Agents/Chefman").is_shopping_bag);

			// Menu item2's recipe is read from the icons of its four ingredient slots, each name
			// followed by a space.
			game.Do("click " + Rest + "menu/item2");
			string recipe = "";
			for (int i = 1; i <= 4; i++)
				recipe += Find<UnityEngine.UI.Image>(Rest + "recipe/ingredient" + i + "/icon").sprite.name + " ";
			Assert.Equal("bread onion tomato cheese ", recipe);

			// bread, cheese, onion and milk make nothing: the pantry keeps them
			game.Do("click " + Rest + "pantry/item1", "click " + Rest + "pantry/item2", "click " + Rest + "pantry/item3", "click " + Rest + "pantry/item5", "click " + Rest + "cook", "wait 3");
			// Wrong ingredients cook nothing: the dish count stays 0 and pantry object 0 keeps its
			// single unit.
			Assert.Contains(Rest + "menu/item2/Number/number: 0", game.Screen);
			Assert.Equal(1, PlayerPrefs.GetInt("pantry_objects_0_quantity"));

			// The right four cook one dish. The menu count becomes 1, pantry item1 is used up and
			// the unused item5 is kept. The chef's saved stock of dish index 1, pizza in dishes,
			// becomes 1.
			game.Do("click " + Rest + "pantry/item1", "click " + Rest + "pantry/item2", "click " + Rest + "pantry/item3", "click " + Rest + "pantry/item4", "click " + Rest + "cook", "wait 3");
			screen = game.Screen;
			Assert.Contains(Rest + "menu/item2/Number/number: 1", screen);
			Assert.Contains(Rest + "pantry/item1/Number/number: 0", screen);
			Assert.Contains(Rest + "pantry/item5/Number/number: 1", screen);
			Assert.Equal(1, PlayerPrefs.GetInt("characters_objects_Chef_1_quantity"));
		}
	}

	[Fact]
	public void HungryCitizenPaysForTheDishItWantsOnly()
	{
		// Eleven prefs give the chef one of each dish, and the twelfth sets the population.
		string[] prefs = new string[12];
		for (int d = 0; d < 11; d++)
			prefs[d] = "characters_objects_Chef_" + d + "_quantity=1";
		prefs[11] = "population=4000";
		using (Game game = Town(prefs))
		{
			CitizienController hungry = Hungry(game);
			// The wanted dish is found by matching the state icon's sprite name against dishes.
			int want = Array.IndexOf(dishes, hungry.GetComponentInChildren<CharacterStateIcon>().icon.sprite.name);
			Vector3 at = hungry.transform.position;
			string walk = "tap " + at.x + " 0 " + at.z, inventory = "/Canvas/InventoryGUI/inventory/items/itemsScroll/item";

			// The wrong dish is the next inventory slot, wrapping round: want 3 gives item 5, and
			// want 10 gives (11 % 11) + 1 = item 1. The chef carries it to where the citizen
			// stood.
			game.Do("tap /Agents/Chefman", "wait 1", "click /Canvas/MainGUI/Characters/objects", "wait 1", "click " + inventory + ((want + 1) % 11 + 1), "wait 1", walk, "wait 20");
			Assert.Contains("This is not the dish this citizen wants", game.Screen);
			// The refusal pays nothing and the citizen stays hungry.
			Assert.Equal(500, Game.Coins);
			Assert.Equal(CitizienController.CITIZIEN_STATE.HUNGRY, hungry.citizien_state);

			// The chef walks away to (140, 185) first, then selects item want + 1, the wanted
			// dish, and returns.
			game.Do("tap 140 0 185", "wait 20", "click /Canvas/MainGUI/Characters/objects", "wait 1", "click " + inventory + (want + 1), "wait 1", walk, "wait 20");
			// The citizen pays that dish's price and appeal becomes 10. The dish's saved count
			// drops to 0, so with one dish gone the inventory has only 10 slots and no item11.
			Assert.Equal(500 + ObjectsActivity.getInstance().characters_objects["Chef"][want].price, Game.Coins);
			Assert.Equal(10, PlayerPrefs.GetInt("appeal"));
			Assert.NotEqual(CitizienController.CITIZIEN_STATE.HUNGRY, hungry.citizien_state);
			Assert.Equal(0, PlayerPrefs.GetInt("characters_objects_Chef_" + want + "_quantity"));
			game.Do("click /Canvas/MainGUI/Characters/objects");
			Assert.DoesNotContain(inventory + "11/", game.Screen);
		}
	}

	[Fact]
	public void CitizensFollowThePopulationWalkRestAndGetHungry()
	{
		using (Game game = Town("population=3500"))
		{
			// A population of 3500 gives 8 citizens and no Car4; buying a house adds two citizens
			// and Car4.
			Assert.Equal(8, GameObject.Find("/PNJs").GetComponentsInChildren<CitizienController>().Length);
			Assert.Null(GameObject.Find("/Vehicles/Car4"));
			game.Do("click /Scenario/Houses/buy_house(Clone)", "click /Canvas/BuyGUI/buy_house/ok", "wait 2");
			Assert.Equal(10, GameObject.Find("/PNJs").GetComponentsInChildren<CitizienController>().Length);
			Assert.NotNull(GameObject.Find("/Vehicles/Car4"));

			HashSet<CitizienController.CITIZIEN_STATE> seen = new HashSet<CitizienController.CITIZIEN_STATE>();
			CitizienController one = Find<CitizienController>("/PNJs/Citizien 1");
			HashSet<int> waypoints = new HashSet<int>();
			// Samples every 5 s, up to 120 times, until the citizens have shown 3 distinct states
			// and Citizien 1 has visited 3 waypoints. The asserts then need all 3 states but only
			// 2 waypoints.
			for (int t = 0; t < 120 && (seen.Count < 3 || waypoints.Count < 3); t++)
			{
				foreach (CitizienController c in GameObject.Find("/PNJs").GetComponentsInChildren<CitizienController>())
					seen.Add(c.citizien_state);
				waypoints.Add(one.current_waypoint);
				game.Do("wait 5");
			}
			Assert.Equal(3, seen.Count);
			Assert.True(waypoints.Count > 1);
			Vector3 p = one.transform.position;
			// Citizien 1 must stand within 1 unit of one of the lines z 166, x 164 or z 214.
			Assert.True(Mathf.Abs(p.z - 166) < 1 || Mathf.Abs(p.x - 164) < 1 || Mathf.Abs(p.z - 214) < 1);
		}
	}

	[Fact]
	public void RubbishIsSavedCleanedAndJudged()
	{
		// Cleaning starts at 50, with both bags saved at points 1 to 4.
		string[] full = { "cleanning=50", "Rubish1_bag1_enabled=1", "Rubish1_bag2_enabled=1", "Rubish2_bag1_enabled=1", "Rubish2_bag2_enabled=1",
			"Rubish3_bag1_enabled=1", "Rubish3_bag2_enabled=1", "Rubish4_bag1_enabled=1", "Rubish4_bag2_enabled=1" };
		using (Game game = Town(full))
		{
			Assert.Contains("[button] /Scenario/Trashes/Point4/Rubish_bag/bag2", game.Screen);
			Assert.DoesNotContain("/Scenario/Trashes/Point5/Rubish_bag/bag1", game.Screen);
			// Clicking one bag clears point 4's whole bag object and both its saved bags, raising
			// cleaning from 50 to 55.
			game.Do("click /Scenario/Trashes/Point4/Rubish_bag/bag1", "wait 2");
			Assert.DoesNotContain("/Scenario/Trashes/Point4/Rubish_bag/", game.Screen);
			Assert.Equal(55, PlayerPrefs.GetInt("cleanning"));
			Assert.Equal(0, PlayerPrefs.GetInt("Rubish4_bag2_enabled"));

			// three of six points full at the check (the saved ones count): cleaning -20
			game.Do("wait 300");
			Assert.Equal(35, PlayerPrefs.GetInt("cleanning"));
			// every point makes a bag within 600 s, and saves it
			game.Do("wait 305");
			// Points 5 and 6 had no saved bags; after 605 s each has saved its bag1.
			Assert.Equal(1, PlayerPrefs.GetInt("Rubish5_bag1_enabled"));
			Assert.Equal(1, PlayerPrefs.GetInt("Rubish6_bag1_enabled"));
		}
	}

	[Fact]
	public void TrafficRunsCrossesStopsAndJamsCostAppeal()
	{
		using (Game game = Town("population=4000", "appeal=80"))
		{
			// Records each car's route at the start; any later change within the sampled 120 s
			// counts as a crossing.
			trafficRoute[] cars = new trafficRoute[4];
			int[] routes = new int[4];
			for (int i = 0; i < 4; i++)
			{
				cars[i] = Find<trafficRoute>("/Vehicles/Car" + (i + 1));
				routes[i] = cars[i].route;
			}
			Vector3 start = cars[0].transform.position;
			HashSet<bool> light = new HashSet<bool>();
			bool crossed = false;
			for (int t = 0; t < 60; t++)
			{
				game.Do("wait 2");
				// The traffic light is sampled as present or absent; a Count of 2 means it both
				// showed and went away within 120 s.
				light.Add(GameObject.Find("/Semaforos/traffic_light1") != null);
				for (int i = 0; i < 4; i++)
					crossed |= cars[i].route != routes[i];
			}
			Assert.Equal(2, light.Count);
			Assert.True(crossed);
			Assert.NotEqual(start, cars[0].transform.position);
			// Flowing traffic leaves appeal at its starting 80.
			Assert.Equal(80, PlayerPrefs.GetInt("appeal"));

			// a broken car (as the broken-car mission breaks it) holds up those behind it
			EventsActivity.getInstance().PNJ_controller.init(GameEvent.EVENT_TYPE.BROKEN_CAR);
			game.Do("wait 240");
			int near = 0;
			// Counts the cars 2 to 4 that are stopped within 20 units of car 1. At least one must
			// be, and appeal must have dropped below 80.
			for (int i = 1; i < 4; i++)
				if (cars[i].current_speed == 0 && Vector3.Distance(cars[i].transform.position, cars[0].transform.position) < 20)
					near++;
			Assert.True(near > 0);
			Assert.True(PlayerPrefs.GetInt("appeal") < 80);
		}
	}

	[Fact]
	public void FiremanWithTheLadderSavesTheCat()
	{
		using (Game game = Town())
		{
			CatIcon cat = null;
			// Waits up to 150 s, 5 s at a time, for a cat icon to appear under Cat_points.
			for (int t = 0; t < 30 && cat == null; t++)
			{
				game.Do("wait 5");
				cat = GameObject.Find("/Scenario/Cat_points").GetComponentInChildren<CatIcon>();
			}
			string kind = cat.GetComponentInChildren<UnityEngine.UI.Image>().sprite.name;
			// The reward follows the icon's sprite: gato1 and gato2 have their own Params values,
			// and any other name takes cat3's.
			int reward = kind == "gato1" ? Params.cat1_coin_value : kind == "gato2" ? Params.cat2_coin_value : Params.cat3_coin_value;
			Vector3 at = cat.transform.position;
			// The fireman's first inventory item is selected and he walks to the cat's spot.
			game.Do("tap /Agents/Fireman", "wait 1", "click /Canvas/MainGUI/Characters/objects", "wait 1", "click /Canvas/InventoryGUI/inventory/items/itemsScroll/item1", "wait 1",
				"tap " + at.x + " 0 " + at.z, "wait 25");
			Assert.Equal(500 + reward, Game.Coins);
			// No appeal pref is set, so PlayerPrefs.GetInt starts it at 0 and the rescue adds
			// exactly the reward.
			Assert.Equal(reward, PlayerPrefs.GetInt("appeal"));
			Assert.Null(GameObject.Find("/Scenario/Cat_points").GetComponentInChildren<CatIcon>());
			// Another cat must appear within 95 s of the rescue.
			game.Do("wait 95");
			Assert.NotNull(GameObject.Find("/Scenario/Cat_points").GetComponentInChildren<CatIcon>());
		}
	}
}
