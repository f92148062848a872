/*
 * Drives the game through Game's typed commands to check character selection, camera following and
 * panning, map mode's character finder, the inventory's held object, and getting in and out of
 * vehicles. Each test builds a fresh game with Town, then issues taps, clicks, drags and waits
 * through Do. It then reads back the Screen text, scene objects found by path, component fields
 * and saved PlayerPrefs. The helpers look up their scene path on every call, so they always read
 * the live object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 20 (characters and camera), 21 (inventory), 22 (driving).
public class CharacterTests
{
	/// <summary>
	/// Prefixes that tests append child names to; Screen reports each element by its full path, as
	/// in "[button] " + panel + "character".
	/// </summary>
	const string panel = "/Canvas/MainGUI/Characters/", items = "/Canvas/InventoryGUI/inventory/items/itemsScroll/";

	// A returning player past tutorial 4 with the given prefs, the title closed.
	static Game Town(params string[] prefs)
	{
		// Water and electric systems are on in every town here. The caller's prefs come after
		// them, and Game writes prefs in order, so a caller repeating a key wins.
		Game game = Game.After(4, 500, new[] { "Water system_enabled=1", "Electric system_enabled=1" }.Concat(prefs).ToArray());
		// The first wait lets the title come up before its start button is clicked; the second
		// lets the town settle before the test acts.
		game.Do("wait 3", "click /Canvas/TitleGUI/start", "wait 2");
		return game;
	}

	static GameObject Go(string path) { return GameObject.Find(path); }
	static Transform Rig { get { return Go("/Camera_null").transform; } }
	static string Sprite(string path) { return Go(path).GetComponent<Image>().sprite.name; }
	/// <summary>
	/// Horizontal distance: y is dropped on both points, so a character standing above ground still
	/// counts as having reached a ground tap given at y 0.
	/// </summary>
	static float Flat(Vector3 a, Vector3 b) { return Vector3.Distance(new Vector3(a.x, 0, a.z), new Vector3(b.x, 0, b.z)); }

	static bool Playing(string clip)
	{
		// True if any sound manager channel is playing a clip with that name; the vehicle tests
		// use it to tell whether the engine sound runs.
		return SoundManagerActivity.getInstance().channels.Any(c => c.isPlaying && c.clip.name == clip);
	}

	[Fact]
	public void TappingACharacterSelectsItWalksItThereAndTappingAgainLetsGo()
	{
		using (Game game = Town())
		{
			// Tapping a character opens its panel with the character and objects buttons; the map
			// button stays hidden while someone is selected.
			game.Do("tap /Agents/Workerman", "wait 1");
			string screen = game.Screen;
			Assert.Contains("[button] " + panel + "character", screen);
			Assert.Contains("[button] " + panel + "objects", screen);
			Assert.DoesNotContain(panel + "map", screen);
			Assert.Equal("Workerman_mini", Sprite(panel + "character"));
			Assert.Equal("empty-hands", Sprite(panel + "objects/icon"));

			// A ground tap is "tap x y z"; 5 s later the worker must stand within 1 unit of (130,
			// 190), measured flat.
			game.Do("tap 130 0 190", "wait 5");
			GameObject worker = Go("/Agents/Workerman");
			Assert.True(Flat(worker.transform.position, new Vector3(130, 0, 190)) < 1);
			// the camera follows from its offset
			Assert.True(Vector3.Distance(Rig.position, worker.transform.position + new Vector3(-10, 24, 35)) < 1);

			// A second tap on the selected worker deselects it: the map button returns, and the
			// next ground tap leaves the worker where it was.
			game.Do("tap /Agents/Workerman", "wait 1");
			screen = game.Screen;
			Assert.Contains("[button] " + panel + "map", screen);
			Assert.DoesNotContain(panel + "character", screen);
			game.Do("tap 100 0 130", "wait 5");
			Assert.True(Flat(worker.transform.position, new Vector3(130, 0, 190)) < 1);
		}
	}

	[Fact]
	public void AnIllCharacterCannotBePicked()
	{
		using (Game game = Town())
		{
			// as the epidemic makes it
			Go("/Agents/Workerman").GetComponent<AgentController>().changeState(AgentController.AGENT_STATE.ILL);
			game.Do("tap /Agents/Workerman", "wait 1");
			Assert.DoesNotContain(panel + "character", game.Screen);
			// The selection is held in MouseHitTarget.selected on the camera rig; null means the
			// tap picked no one.
			Assert.Null(Go("/Camera_null").GetComponent<MouseHitTarget>().selected);
		}
	}

	[Fact]
	public void DraggingPansTheCameraWithinItsLimits()
	{
		using (Game game = Town())
		{
			Vector3 start = Rig.position;
			// A short drag of 40 by 30 pixels must move the rig by more than a unit in both x and
			// z.
			game.Do("drag 600 300 640 330", "wait 3");
			Assert.True(Rig.position.x > start.x + 1 && Rig.position.z > start.z + 1);
			// Two long drags push the rig as far as it goes, so its local position must rest on
			// 167 and 256 to two decimals. Three drags the other way must stop it at 70 and 131.
			game.Do("drag 100 100 900 700", "drag 100 100 900 700", "wait 5");
			Assert.Equal(167f, Rig.localPosition.x, 2);
			Assert.Equal(256f, Rig.localPosition.z, 2);
			game.Do("drag 900 700 100 100", "drag 900 700 100 100", "drag 900 700 100 100", "wait 5");
			Assert.Equal(70f, Rig.localPosition.x, 2);
			Assert.Equal(131f, Rig.localPosition.z, 2);
		}
	}

	[Fact]
	public void MapModeFindsTheCharactersAndPicksOne()
	{
		using (Game game = Town("Workerwoman_enabled=1"))
		{
			// With no one selected, the panel's map button shows, and map mode lists one finder
			// button per enabled character. Here that is Workerman and Workerwoman, so character3
			// must be absent.
			game.Do("click " + panel + "map", "wait 2");
			string screen = game.Screen;
			const string finder = "/Canvas/MainGUI/character_finder/";
			Assert.Contains("[button] " + finder + "character1", screen);
			Assert.Contains("[button] " + finder + "character2", screen);
			Assert.DoesNotContain(finder + "character3", screen);
			Assert.True(Rig.position.y > 100);
			// the finder's icon sits where the character shows
			Vector3 icon = Go("/UICamera").GetComponent<Camera>().WorldToScreenPoint(Go(finder + "character2").transform.position);
			// Both points are projected to screen pixels, the icon through UICamera and the woman
			// through the main camera. The woman must be on screen and more than 100 units deep,
			// and the two points must lie within 2 pixels of each other once depth is dropped.
			Vector3 woman = Camera.main.WorldToScreenPoint(Go("/Agents/Workerwoman").transform.position);
			Assert.True(woman.x > 0 && woman.x < Screen.width && woman.y > 0 && woman.y < Screen.height && woman.z > 100);
			Assert.True(Vector3.Distance(new Vector3(icon.x, icon.y, 0), new Vector3(woman.x, woman.y, 0)) < 2);

			// Picking from the finder closes it and selects that character as a tap would, with
			// the camera at the same follow offset.
			game.Do("click " + finder + "character2", "wait 3");
			screen = game.Screen;
			Assert.DoesNotContain(finder, screen);
			Assert.Contains("[button] " + panel + "character", screen);
			Assert.Equal("Workerwoman_mini", Sprite(panel + "character"));
			Assert.True(Vector3.Distance(Rig.position, Go("/Agents/Workerwoman").transform.position + new Vector3(-10, 24, 35)) < 1);
			game.Do("tap 130 0 190", "wait 5");
			Assert.True(Flat(Go("/Agents/Workerwoman").transform.position, new Vector3(130, 0, 190)) < 1);
		}
	}

	[Fact]
	public void TheInventoryListsTheObjectsAndPicksTheHeldOne()
	{
		// A character's objects are saved as characters_objects_<kind>_<index>_quantity; here the
		// chef starts with 3 of index 1.
		using (Game game = Town("tutorial5=1", "Restaurant_enabled=1", "Chefman_enabled=1", "characters_objects_Chef_1_quantity=3"))
		{
			game.Do("tap /Agents/Chefman", "wait 1", "click " + panel + "objects", "wait 1");
			string screen = game.Screen;
			// only what the chef has: 3 pizzas
			Assert.Contains(items + "item1/Number/number: 3", screen);
			Assert.DoesNotContain("[button] " + items + "item2", screen);
			Assert.Equal("pizza", Sprite(items + "item1/icon"));

			// Choosing an item puts it in the chef's hands (AgentController.selected_object) and
			// shows it with its quantity on the panel's objects button. It also closes the
			// inventory.
			game.Do("click " + items + "item1", "wait 1");
			Assert.Equal("pizza", Go("/Agents/Chefman").GetComponent<AgentController>().selected_object.name);
			Assert.Equal("pizza", Sprite(panel + "objects/icon"));
			Assert.Contains(panel + "objects/number/quantity: 3", game.Screen);
			Assert.DoesNotContain("/Canvas/InventoryGUI/inventory/close", game.Screen);

			// Opening the inventory again and clicking its first item must leave the chef
			// empty-handed, and the panel then drops the quantity label.
			game.Do("click " + panel + "objects", "wait 1", "click " + items + "item1", "wait 1");
			Assert.Equal("empty-hands", Go("/Agents/Chefman").GetComponent<AgentController>().selected_object.name);
			Assert.Equal("empty-hands", Sprite(panel + "objects/icon"));
			Assert.DoesNotContain(panel + "objects/number", game.Screen);
		}
	}

	[Fact]
	public void ADriverWalkedToItsVehicleGetsInDrivesItAndGetsOut()
	{
		using (Game game = Town("Van_enabled=1"))
		{
			GameObject worker = Go("/Agents/Workerman"), van = Go("/Vehicles/Van");
			// With the worker selected, tapping the van walks the worker to it. Once inside, the
			// worker object is deactivated and the engine clip plays.
			game.Do("tap /Agents/Workerman", "wait 1", "tap /Vehicles/Van/vehicle_mesh", "wait 5");
			Assert.False(worker.activeSelf);
			Assert.True(Playing("car_running"));

			// While someone drives, ground taps move the van, and the camera follows it from the
			// same offset it uses for characters.
			game.Do("tap 140 0 110", "wait 10");
			Assert.True(Flat(van.transform.position, new Vector3(140, 0, 110)) < 1);
			Assert.True(Vector3.Distance(Rig.position, van.transform.position + new Vector3(-10, 24, 35)) < 1);

			// Tapping the van again lets the driver out: the worker is active again, within 3
			// units of the van, the engine is silent and the worker is reselected. The next ground
			// tap therefore moves the worker while the van stays put.
			game.Do("tap /Vehicles/Van/vehicle_mesh", "wait 1");
			Assert.True(worker.activeSelf);
			Assert.True(Flat(worker.transform.position, van.transform.position) < 3);
			Assert.False(Playing("car_running"));
			Assert.Same(worker, Go("/Camera_null").GetComponent<MouseHitTarget>().selected);
			game.Do("tap 130 0 100", "wait 5");
			Assert.True(Flat(van.transform.position, new Vector3(140, 0, 110)) < 1);
		}
	}

	[Fact]
	public void OnlyItsDriversGetIn()
	{
		using (Game game = Town("Van_enabled=1", "tutorial5=1", "Restaurant_enabled=1", "Chefman_enabled=1"))
		{
			// The chef is tapped onto the same van and given 8 s; it must stay outside and
			// visible, with no engine sound.
			game.Do("tap /Agents/Chefman", "wait 1", "tap /Vehicles/Van/vehicle_mesh", "wait 8");
			Assert.True(Go("/Agents/Chefman").activeSelf);
			Assert.False(Playing("car_running"));
		}
	}

	[Fact]
	public void TheTankRunsDryAndTheGasStationRefillsIt()
	{
		using (Game game = Town("Van_enabled=1", "Gas Station_enabled=1"))
		{
			GameObject van = Go("/Vehicles/Van");
			// The first drive ends at (179, 205), beside the gas station that this test enables.
			game.Do("tap /Agents/Workerman", "wait 1", "tap /Vehicles/Van/vehicle_mesh", "wait 5", "tap 179 0 205", "wait 12");
			Assert.True(Flat(van.transform.position, new Vector3(179, 0, 205)) < 1);
			// a small tank (as VehicleData sets it): 200 frames of driving, some 60 m; the trip there emptied more than that, so only a refill lets it go
			van.GetComponent<carController>().Max_fuel_value = 200;
			// With the smaller tank the van stops short, more than 40 units from where it left and
			// more than 30 from the target. A further tap must leave its position equal to where
			// it stopped.
			game.Do("tap 140 0 110", "wait 15");
			Vector3 stopped = van.transform.position;
			Assert.True(Flat(stopped, new Vector3(179, 0, 205)) > 40);
			Assert.True(Flat(stopped, new Vector3(140, 0, 110)) > 30);
			game.Do("tap 140 0 110", "wait 5");
			Assert.Equal(stopped, van.transform.position);
		}
	}
}
