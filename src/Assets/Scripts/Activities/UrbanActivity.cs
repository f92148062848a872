/*
 * Runs the city-improvement screen as a singleton activity. Awake finds scene objects, fills
 * in-memory lists of vehicles, characters, special buildings and other improvements, and shows
 * citizens and cars in proportion to the saved population. Start applies lock rules between those
 * lists and builds two pools of UI cards under one shared scroll. loadVehicles and loadOther each
 * refill one pool, hide the other pool's cards, and wire buttons to buyVehicle, improveVehicle and
 * buyOtherImproves, which find their data by parsing the card name and then spend coins. openShop
 * reveals a shop building with particles, a sound and a short scale tween.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
public class UrbanActivity : Activity
{
	protected static UrbanActivity _instance;

	public GameObject improves_scroll;
	public UrbanGUI improves_GUI;
	public TouchCameraMover TouchCamera;
	/// <summary>
	/// A card's index equals its index in this list. buyVehicle and improveVehicle map a clicked
	/// card back to this list by position, so reordering the list changes which entry a card acts
	/// on.
	/// </summary>
	public List<VehicleData> vehicles = new List<VehicleData>();
	public List<CharacterData> characters = new List<CharacterData>();
	public List<SpecialBuildingData> special_buildings = new List<SpecialBuildingData>();
	public List<OtherImproveData> other_improves = new List<OtherImproveData>();
	/// <summary>
	/// Pooled vehicle cards created in Start and named item1..itemN. other_items holds a second
	/// pool with the same names, so index i addresses the same slot in both pools.
	/// </summary>
	public List<GameObject> items = new List<GameObject>();
	public List<GameObject> other_items = new List<GameObject>();
	public List<GameObject> citiziens = new List<GameObject>();
	public List<GameObject> cars = new List<GameObject>();
	public  List<GameObject> shops = new List<GameObject> ();

	//PARADA BUS
	private GameObject bus_zone1;
	private GameObject bus_zone2;
	private GameObject no_bus1;
	private GameObject no_bus2;

	/// <summary>
	/// Number of cards in each pool: the larger of the vehicle and other-improvement counts. With
	/// the lists filled in Awake (9 vehicles, 4 improvements) this is 9.
	/// </summary>
	private int max_items;

	public static UrbanActivity getInstance(){
		if(_instance == null){
			// Adding the component makes Unity run Awake here, before the registration calls
			// below. Later calls skip this block and return the cached instance.
			_instance = new GameObject("UrbanActivity").gameObject.AddComponent<UrbanActivity>();
			ActivityManager.getInstance().register(_instance);
			Activity.moveToActivitiesGroup(_instance);
			ActivityManager.getInstance().addActivityToExceptionList (_instance);
		}
		return _instance;
	}

	public override bool init(){
		// Idempotent: an activity that is already opened or opening is left alone. Otherwise the
		// state jumps straight to OPENED, with no OPENING step.
		if(_state == State.OPENED || _state == State.OPENING){
			return true;
		}
		setState = State.OPENED;
		return true;
	}

	public override bool finish(){
		// Mirrors init: a closed or closing activity stays as it is, and any other state becomes
		// CLOSED at once. Both methods always return true.
		if(_state == State.CLOSED || _state == State.CLOSING){
			return true;
		}
		setState = State.CLOSED;
		return true;
	}

	void Awake()
	{
		improves_GUI = GameObject.Find("/Canvas/UrbanGUI").GetComponent<UrbanGUI>();
		improves_scroll = GameObject.Find("/Canvas/UrbanGUI/improvements/items/itemsScroll");
		TouchCamera = GameObject.Find ("/Camera_null").GetComponent<TouchCameraMover>();

		shops.Add(GameObject.Find ("/Scenario/Shop1"));
		shops.Add(GameObject.Find ("/Scenario/Shop2"));

		// Shop2 is always shown. Shop1 stays hidden while the tutorial4 flag reads "0";
		// openShop(1) can reveal it.
		shops [1].SetActive (true);

		if (AppPlayerPrefs.getValue ("tutorial4", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0") {
			shops [0].SetActive (false);
		}
		



		// The numeric ids (101..105) are what getSpecialBuilding matches. Start reads ids 103 and
		// 102 to decide whether the Police car and the Ambulance are locked.
		special_buildings.Add(new SpecialBuildingData("Gas Station", 101, 250, "Workerwoman"));
		special_buildings.Add(new SpecialBuildingData("Post Office", 104, 250, "Postwoman"));
		special_buildings.Add(new SpecialBuildingData("Police Station", 103, 250, "Policewoman"));
		special_buildings.Add(new SpecialBuildingData("Restaurant", 105, 250, "Chefman"));
		special_buildings.Add(new SpecialBuildingData("Hospital", 102, 250, "Doctorwoman"));

		other_improves.Add(new OtherImproveData("Water system", 50));
		other_improves.Add(new OtherImproveData("Electric system", 50));
		other_improves.Add(new OtherImproveData("Trashes", 30));
		other_improves.Add(new OtherImproveData("Green zones", 100));

		characters.Add(new CharacterData("Workerman") );
		characters.Add(new CharacterData("Workerwoman") );
		characters.Add(new CharacterData("Firewoman") );
		characters.Add(new CharacterData("Fireman") );
		characters.Add(new CharacterData("Policeman"));
		characters.Add(new CharacterData("Policewoman"));
		characters.Add(new CharacterData("Doctorman"));
		characters.Add(new CharacterData("Doctorwoman"));
		characters.Add(new CharacterData("Chefman"));
		characters.Add(new CharacterData("Chefwoman"));
		characters.Add(new CharacterData("Postwoman"));


		// The order here fixes the card order in the vehicles tab and the index that buyVehicle
		// derives from a card name.
		vehicles.Add(new VehicleData("Van",40,60, 50, true));
		vehicles.Add(new VehicleData("Firetruck",20,80, 150, true));
		vehicles.Add(new VehicleData("Police car",80,40, 250, true));
		vehicles.Add(new VehicleData("Ambulance",60,80, 400, true));
		vehicles.Add(new VehicleData("Taxi",80,100, 250, false));
		vehicles.Add(new VehicleData("Bus",20,100, 300, false));
		vehicles.Add(new VehicleData("Skateboard",60,100, 600, true));
		vehicles.Add(new VehicleData("Race car",80,100, 800, false));
		vehicles.Add(new VehicleData("Rubbish truck",20,100, 1000, false));

		// Collects Citizien 1, Citizien 2 and so on until the first number with no match.
		// GameObject.Find returns only active objects, so an inactive citizen also ends the scan.
		// That is why the scan must run before setPopulationCarCitiziens hides any of them.
		int i = 1;
		while(GameObject.Find ("/PNJs/Citizien "+i)){
			citiziens.Add(GameObject.Find ("/PNJs/Citizien "+i));
			i++;
		}

		i = 1;
		// Same scan for Car1, Car2 and so on; these names have no space before the number.
		while(GameObject.Find ("/Vehicles/Car"+i)){
			cars.Add(GameObject.Find ("/Vehicles/Car"+i));
			i++;
		}
		setPopulationCarCitiziens ();

		//PARADA BUS
		bus_zone1 = GameObject.Find("/Scenario/Roads/Bus_zone1/Bus");
		bus_zone2 = GameObject.Find("/Scenario/Roads/Bus_zone2/Bus");
		no_bus1 = GameObject.Find("/Scenario/Roads/Bus_zone1/NoBus");
		no_bus2 = GameObject.Find("/Scenario/Roads/Bus_zone2/NoBus");
	}

	public void setPopulationCarCitiziens(){
		// Integer division truncates: with population 250 and population_for_citizien 40, the
		// first 6 citizens are shown and the rest hidden. A zero divisor throws. Running the
		// method again re-applies the current population to both lists.
		int num_citiziens = int.Parse(AppPlayerPrefs.getValue ("population", AppPlayerPrefs.PARAM_TYPE.INT)) / Params.population_for_citizien;
		int num_cars = int.Parse(AppPlayerPrefs.getValue ("population", AppPlayerPrefs.PARAM_TYPE.INT)) / Params.population_for_car;

		for (int i = 0; i<citiziens.Count; i++){
			if (i < num_citiziens) {
				citiziens[i].SetActive(true);
			}else{
				citiziens[i].SetActive(false);
			}
		}

		for (int i = 0; i<cars.Count; i++){
			if (i < num_cars) {
				cars[i].SetActive(true);
			}else{
				cars[i].SetActive(false);
			}
		}
	}

	void Start () 
	{
		// Locks the Police car and the Ambulance while the matching buildings (ids 103 and 102)
		// have enabled 0.
		if(getSpecialBuilding(103).enabled == 0){
			getVehicle("Police car").lockVehicle ();
		}

		if(getSpecialBuilding(102).enabled == 0){
			getVehicle("Ambulance").lockVehicle ();
		}
		//PARADA BUS
		if(getVehicle("Bus").enabled == 1){
			showBusStop();
		}
		// The Race car stays locked unless the Van, Police car, Firetruck and Ambulance all have
		// enabled 1. buyVehicle unlocks it once that condition becomes true.
		if(getVehicle("Van").enabled != 1 || getVehicle("Police car").enabled != 1 || getVehicle("Firetruck").enabled != 1 || getVehicle("Ambulance").enabled != 1){
			getVehicle("Race car").lockVehicle ();
		}

		if(getCharacter("Workerman").enabled == 0){
			getCharacter("Workerman").enableCharacter();
		}

		// Both pools get max_items cards so that either tab fits. Cards are numbered from item1,
		// so the buy handlers subtract 1 to get the list index.
		max_items = Mathf.Max(vehicles.Count, other_improves.Count);
		for(int i=1;i <= max_items;i++)
		{
			GameObject new_item = (GameObject)GameObject.Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("Improve"));
			new_item.name = "item"+i;
			new_item.transform.parent = improves_scroll.transform;
			items.Add(new_item);
		}
		for(int i=1;i <= max_items;i++)
		{
			GameObject new_item = (GameObject)GameObject.Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("Improve_other"));
			new_item.name = "item"+i;
			new_item.transform.parent = improves_scroll.transform;
			other_items.Add(new_item);
		}

	}

	/// <summary>
	/// Linear search by id. An unknown id returns the first entry (Gas Station, 101) rather than
	/// null, and an empty list throws.
	/// </summary>
	public SpecialBuildingData getSpecialBuilding(int id){
		for(int i=0;i<special_buildings.Count;i++)
		{
			if(special_buildings[i].id == id){ return special_buildings[i]; }
		}
		return special_buildings[0];
	}

	/// <summary>
	/// Same fallback as the other lookups: an unknown name yields characters[0], Workerman.
	/// </summary>
	public CharacterData getCharacter(string name){
		for(int i=0;i<characters.Count;i++)
		{
			if(characters[i].name == name){ return characters[i]; }
		}
		return characters[0];
	}
	
	/// <summary>
	/// An unknown name returns vehicles[0], the Van, so a misspelt name in Start or buyVehicle acts
	/// on the Van.
	/// </summary>
	public VehicleData getVehicle(string name)
	{
		for(int i=0;i<vehicles.Count;i++)
		{
			if(vehicles[i].name == name){ return vehicles[i]; }
		}
		return vehicles[0];
	}

	/// <summary>
	/// An unknown name returns other_improves[0], Water system.
	/// </summary>
	public OtherImproveData getOtherImproves(string name)
	{
		for(int i=0;i<other_improves.Count;i++)
		{
			if(other_improves[i].name == name){ return other_improves[i]; }
		}
		return other_improves[0];
	}

	public void loadVehicles()
	{
		Color32 base_color = new Color32(140, 193, 231, 0x60);
		Color32 new_color = new Color32(45, 141, 207, 0xFF);
		Color32 improve_color = new Color32(155, 255, 152, 0xFF);

		RectTransform scroll_rect = improves_scroll.GetComponent<RectTransform>();
		// The width covers n cells and n-1 gaps. For example, with 9 vehicles, cellSize.x 200 and
		// spacing 20 the width is 220*9 - 20 = 1960.
		scroll_rect.sizeDelta = new Vector2(((improves_scroll.GetComponent<GridLayoutGroup>().cellSize.x+improves_scroll.GetComponent<GridLayoutGroup>().spacing.x)*vehicles.Count)-improves_scroll.GetComponent<GridLayoutGroup>().spacing.x, 20);

		// Requires Start to have built both pools first; before that max_items is 0 and no card is
		// touched.
		for(int i=0;i < max_items;i++)
		{
			if(i<vehicles.Count){
				items[i].SetActive(true);
				var new_item = items[i];
				new_item.transform.FindChildByName ("sprite").GetComponent<Image>().sprite = vehicles[i].sprite;
				new_item.transform.FindChildByName ("title_name").GetComponent<Text> ().text = Language.Get (vehicles [i].name);
				// Speed and fuel are divided by 20 for the bars, so 100 becomes 5 and 60 becomes
				// 3.
				new_item.transform.FindChildByName ("stateBar1").GetComponent<stateBar> ().setValue (vehicles[i].speed/20, new_color, base_color);
				new_item.transform.FindChildByName ("stateBar2").GetComponent<stateBar>().setValue(vehicles[i].fuel/20, new_color, base_color);
				new_item.transform.FindChildByName ("Buy_Button").gameObject.SetActive (true);
				new_item.transform.FindChildByName ("Buy_Button").FindChildByName ("Text").GetComponent<Text> ().text = Language.Get ("buy").ToUpper();
				// Non-improvable vehicles and the Skateboard show only the first bar, moved to a
				// fixed position.
				if (vehicles [i].name == "Skateboard" || !vehicles [i].b_improve) {
					new_item.transform.FindChildByName ("stateBar2").gameObject.SetActive (false);
					new_item.transform.FindChildByName ("stateBar1").GetComponent<RectTransform>().anchoredPosition = new Vector2 (12, -74.4f);
					new_item.transform.FindChildByName ("stateBar2").gameObject.SetActive (false);
				}
				new_item.transform.FindChildByName ("price").GetComponent<Text> ().text = vehicles [i].price.ToString ();

				// An unaffordable price turns red and hides the buy button. The branches below can
				// still change the buttons for vehicles with enabled 1 or 2.
				if (vehicles [i].price >  Soomla.Store.StoreInventory.GetItemBalance("Coins")) {
					new_item.transform.FindChildByName ("price").GetComponent<Text> ().color = new Color32 (238, 32, 48, 0xFF);
					new_item.transform.FindChildByName ("Buy_Button").gameObject.SetActive (false);
				} else {
					new_item.transform.FindChildByName ("price").GetComponent<Text> ().color = new Color32 (85, 136, 204, 0xFF);
				}

				// The completed badge and the improve button are reset to hidden on every refill,
				// because the same card is reused on each call.
				new_item.transform.FindChildByName ("completed").gameObject.SetActive (false);
				new_item.transform.FindChildByName ("Improve_Button").gameObject.SetActive (false);
				// enabled 1 shows an improve offer or a completed state and hides buy and lock.
				// enabled 2 shows a lock whose click passes "locked_<name>" to lockMessage.
				// enabled 0 keeps the buy button.
				if(vehicles[i].enabled == 1){
					if(vehicles[i].b_improve && (vehicles[i].speed < 100 || vehicles[i].fuel < 100)){
						if(vehicles[i].speed < 100){
							new_item.transform.FindChildByName ("stateBar1").GetComponent<stateBar>().stickValue(vehicles[i].speed / 20, improve_color);
						}
						if(vehicles[i].fuel < 100){
							new_item.transform.FindChildByName ("stateBar2").GetComponent<stateBar>().stickValue(vehicles[i].fuel / 20, improve_color);
						}
						
						// The cost rises as the weaker stat rises. With speed 60 and fuel 80 the
						// minimum is 60, (100-60)/20 = 2, and the price is 3 × ref_improve_prices.
						// improveVehicle uses the same formula, so the two must change together.
						var price = Params.ref_improve_prices * (5-((100-Mathf.Min(vehicles[i].speed, vehicles[i].fuel))/20));
						new_item.transform.FindChildByName ("price").GetComponent<Text>().text = price.ToString();
						if (price > Soomla.Store.StoreInventory.GetItemBalance("Coins")) {
							new_item.transform.FindChildByName ("price").GetComponent<Text>().color = new Color32(238, 32, 48, 0xFF);
							new_item.transform.FindChildByName ("Improve_Button").gameObject.SetActive (false);
						} else {
							new_item.transform.FindChildByName ("price").GetComponent<Text>().color = new Color32(85, 136, 204, 0xFF);
							new_item.transform.FindChildByName ("Improve_Button").gameObject.SetActive (true);
							new_item.transform.FindChildByName ("Improve_Button").FindChildByName ("Text").GetComponent<Text>().text = Language.Get ("improve").ToUpper();
							// Listeners are cleared before adding because the same card is
							// refilled on every call. The lambda captures this iteration's
							// new_item.
							new_item.transform.FindChildByName ("Improve_Button").GetComponent<Button> ().onClick.RemoveAllListeners ();
							new_item.transform.FindChildByName ("Improve_Button").GetComponent<Button>().onClick.AddListener(() => { improveVehicle(new_item.transform.FindChildByName ("Improve_Button").GetComponent<Button>()); });
						}
					}else{
						//Si llega aqui es que no se puede mejorar y => tiene que aparecer already improve
						if(vehicles[i].b_improve){
							new_item.transform.FindChildByName ("completed").gameObject.SetActive (true);
							new_item.transform.FindChildByName ("completed").FindChildByName ("completed_text").GetComponent<Text> ().text = Language.Get ("completed").ToUpper();
						}
						new_item.transform.FindChildByName ("price_background").gameObject.SetActive (false);
						new_item.transform.FindChildByName ("price").GetComponent<Text> ().text = string.Empty;
					}
					new_item.transform.FindChildByName ("Buy_Button").gameObject.SetActive (false);
					new_item.transform.FindChildByName ("lock").gameObject.SetActive (false);
				}else if(vehicles[i].enabled == 2){
					new_item.transform.FindChildByName ("Buy_Button").gameObject.SetActive (false);
					new_item.transform.FindChildByName ("lock").gameObject.SetActive (true);

					new_item.transform.FindChildByName ("lock").gameObject.GetComponent<Button> ().onClick.RemoveAllListeners ();
					// key is declared per iteration, so each lock button keeps its own vehicle's
					// name.
					string key = "locked_"+vehicles[i].name;
					new_item.transform.FindChildByName ("lock").gameObject.GetComponent<Button>().onClick.AddListener(() => { improves_GUI.lockMessage(key); });
				}else if(vehicles[i].enabled == 0){
					new_item.transform.FindChildByName ("lock").gameObject.SetActive (false);

					new_item.transform.FindChildByName ("Buy_Button").GetComponent<Button> ().onClick.RemoveAllListeners ();
					new_item.transform.FindChildByName ("Buy_Button").GetComponent<Button>().onClick.AddListener(() => { buyVehicle(new_item.transform.FindChildByName ("Buy_Button").GetComponent<Button>()); });
				}
			}else{
				items[i].SetActive(false);
			}
			// Hides the other tab's card in the same slot, since both pools share improves_scroll.
			other_items[i].SetActive(false);
		}
	}

	public void loadOther()
	{
		Color32 base_color = new Color32(140, 193, 231, 0x60);
		Color32 new_color = new Color32(45, 141, 207, 0xFF);

		RectTransform scroll_rect = improves_scroll.GetComponent<RectTransform>();
		scroll_rect.sizeDelta = new Vector2( ( (improves_scroll.GetComponent<GridLayoutGroup>().cellSize.x+improves_scroll.GetComponent<GridLayoutGroup>().spacing.x) * other_improves.Count ) - improves_scroll.GetComponent<GridLayoutGroup>().spacing.x, 20);

		for(int i=0;i < max_items;i++)
		{
			if(i<other_improves.Count){
				other_items[i].SetActive(true);
				var new_item = other_items[i];
				new_item.transform.FindChildByName ("sprite").GetComponent<Image>().sprite = other_improves[i].sprite;
				new_item.transform.FindChildByName ("title_name").GetComponent<Text> ().text = Language.Get (other_improves [i].name);
				new_item.transform.FindChildByName ("price").GetComponent<Text>().text = other_improves[i].price.ToString();

				if (other_improves[i].price >  Soomla.Store.StoreInventory.GetItemBalance("Coins")) {
					new_item.transform.FindChildByName ("price").GetComponent<Text> ().color = new Color32 (238, 32, 48, 0xFF);
					new_item.transform.FindChildByName ("Buy_Button").gameObject.SetActive (false);
				} else {
					new_item.transform.FindChildByName ("price").GetComponent<Text> ().color = new Color32 (85, 136, 204, 0xFF);
					new_item.transform.FindChildByName ("Buy_Button").gameObject.SetActive (true);

					// During tutorial1 the buy buttons are restricted. At helper step 8 only
					// indexes 0 and 1 (Water system, Electric system) stay buyable; at step 13
					// only index 2 (Trashes) does.
					if(AppPlayerPrefs.getValue ("tutorial1", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0"){
						if(i != 0 && i != 1 && HelperActivity.getInstance().step == 8){
							new_item.transform.FindChildByName ("Buy_Button").gameObject.SetActive (false);
						}
						if(i != 2 && HelperActivity.getInstance().step == 13){
							new_item.transform.FindChildByName ("Buy_Button").gameObject.SetActive (false);
						}
					}

					new_item.transform.FindChildByName ("Buy_Button").FindChildByName ("Text").GetComponent<Text> ().text = Language.Get ("buy").ToUpper();
				}

				// Improvements whose enabled is not 0 lose the buy button, even when the player
				// can afford them.
				if(other_improves[i].enabled == 0){
					new_item.transform.FindChildByName ("Buy_Button").GetComponent<Button> ().onClick.RemoveAllListeners ();
					new_item.transform.FindChildByName ("Buy_Button").GetComponent<Button>().onClick.AddListener(() => { buyOtherImproves(new_item.transform.FindChildByName ("Buy_Button").GetComponent<Button>()); });
				}else{
					new_item.transform.FindChildByName ("Buy_Button").gameObject.SetActive (false);
				}
			}else{
				other_items[i].SetActive(false);
			}
			items[i].SetActive(false);
		}
	}

	public void buyVehicle(Button button){
		// The button's direct parent must be a card named item<n>; for example, item3 gives index
		// 2. Both pools use the same names, so the same parsing serves buyOtherImproves.
		var id = int.Parse(button.transform.parent.name.Replace("item", string.Empty)) - 1;
		vehicles [id].buyVehicle ();
		EventsActivity.getInstance ().Main_GUI.decreaseStat ("coins", vehicles [id].price, 0);
		improves_GUI.hide();

		Analytics.GetInstance().SendEvent("Vehicles", "buy_"+vehicles[id].name);
		// This check runs after every purchase. The last clause skips the unlock once the Race car
		// already has enabled 1.
		if(getVehicle("Van").enabled == 1 && getVehicle("Police car").enabled == 1 && getVehicle("Firetruck").enabled == 1 && getVehicle("Ambulance").enabled == 1 && getVehicle("Race car").enabled != 1){
			getVehicle("Race car").unlockVehicle ();
		}

		// Advances tutorial3 on every vehicle purchase while its flag reads "0".
		if(AppPlayerPrefs.getValue ("tutorial3", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0"){
			HelperActivity.getInstance().nextMessage_tutorial3();
		}
	}

	public void improveVehicle(Button button){
		var id = int.Parse(button.transform.parent.name.Replace("item", string.Empty)) - 1;
		// The price is taken before improveVehicle changes speed and fuel, so the charge matches
		// the figure loadVehicles displayed.
		var price = Params.ref_improve_prices * (5-((100-Mathf.Min(vehicles[id].speed, vehicles[id].fuel))/20));
		EventsActivity.getInstance ().Main_GUI.decreaseStat ("coins", price, 0);
		(vehicles [id]).improveVehicle ();
		improves_GUI.hide();

		Analytics.GetInstance ().SendEvent ("Vehicles", "improve_" + vehicles [id].name);
	}

	public void buyOtherImproves(Button button){
		var id = int.Parse(button.transform.parent.name.Replace("item", string.Empty)) - 1;
		other_improves [id].buyOtherImprove ();
		EventsActivity.getInstance ().Main_GUI.decreaseStat ("coins", other_improves[id].price, 0);
		improves_GUI.hide();
		Analytics.GetInstance ().SendEvent ("Improves", "buy_" + other_improves [id].name);

		// Tutorial1 advances once both Water system and Electric system have enabled 1; these are
		// the two items step 8 leaves buyable.
		if(AppPlayerPrefs.getValue ("tutorial1", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0" && other_improves[0].enabled == 1 && other_improves[1].enabled == 1){
			HelperActivity.getInstance().nextMessage_tutorial1();
		}
	}

	/// <summary>
	/// Replaces each zone's NoBus object with its Bus object. Start calls this when the Bus has
	/// enabled 1.
	/// </summary>
	public void showBusStop(){
		bus_zone1.SetActive(true);
		bus_zone2.SetActive(true);
		no_bus1.SetActive(false);
		no_bus2.SetActive(false);
	}

	public void openShop(int id){
		// id is 1-based: openShop(1) aims the camera at shops[0], Shop1.
		CameraUtilsActivity.getInstance ().camera_mover.AimCameraTo (shops [id-1].transform.position);
		GameObject appear = (GameObject)GameObject.Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("Particles_building_appear"));
		appear.transform.parent = shops[id-1].transform;
		appear.transform.localPosition = new Vector3 (0, 0, 0);
		// The particles are first placed at the shop's origin and then moved under this activity's
		// parent. Assigning transform.parent keeps the world position, so they stay at the shop.
		appear.transform.parent = transform.parent.transform;

		StartCoroutine(waitForShowShop (id));

		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.new_building);
	}

	IEnumerator waitForShowShop(int id_shop){
		// After 0.15 s the shop appears. Each direct child starts at 85% scale and tweens back
		// with easeOutBack over 0.3 + Range(1,6)/10 seconds, which is 0.4 to 0.8 s because the
		// integer Range excludes 6.
		yield return new WaitForSeconds(0.15f);
		shops[id_shop-1].SetActive (true);

		Transform Templates_parent = shops[id_shop-1].transform;
		Hashtable htb = new Hashtable();
		htb.Add("ease",LeanTweenType.easeOutBack);
		htb.Add("loopType",LeanTweenType.once);
		foreach( Transform child in Templates_parent )
		{
			var orig_scale = child.gameObject.transform.localScale;
			child.gameObject.transform.localScale = new Vector3 (0.85f*orig_scale.x, 0.85f*orig_scale.y, 0.85f*orig_scale.z);

			LeanTween.scale(child.gameObject, orig_scale, 0.3f+(UnityEngine.Random.Range(1,6)/10f) , htb);
		}
	}
	

}
