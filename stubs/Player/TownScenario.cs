// Part of the host that plays Unity's part: the town's /Scenario (ground, houses, buildings, shops, services, tutorial points).
using UnityEngine;

public static partial class Town
{
	// House1..8: x, z, type (house 1 and 2 are tutorial 1's: 200 + 300 of its 750 coins)
	static readonly float[,] houses = { { 100, 205, 2 }, { 112, 205, 0 }, { 124, 205, 2 }, { 100, 118, 3 }, { 112, 118, 0 }, { 156, 205, 1 }, { 100, 132, 3 }, { 112, 132, 2 } };
	static readonly string[] buildings = { "Gas Station", "Hospital", "Police Station", "Post Office", "Restaurant" };
	static readonly float[,] building_at = { { 180, 205 }, { 150, 105 }, { 120, 100 }, { 160, 135 }, { 148, 195 } };
	static readonly float[] lights_at = { 96,186, 96,126, 104,208, 126,95, 156,95, 164,126, 140,200, 164,196 };
	static readonly float[] hydrants_at = { 98,172, 162,172, 98,146, 162,146, 124,146, 134,172 };
	static readonly float[] trashes_at = { 110,170, 150,170, 100,140, 145,140, 120,210, 160,210 };
	static readonly float[] roads_at = { 130,90, 170,120, 130,220, 90,190, 130,160, 150,150 };
	static readonly float[] cats_at = { 104,196, 156,124, 118,112 };
	// the tutorials' points (walk-to triggers first, then markers): x, z, size
	static readonly string[] tutorial = { "Tutorial1_point1", "Tutorial1_point2", "Tutorial1_point3", "Tutorial1_point4", "Tutorial1_point5",
		"Tutorial2_start_collider", "car_point1", "car_point2", "StreetLight_point", "Rubbish_tutorial", "Rubbish_tutorial2" };
	static readonly float[,] tutorial_at = { { 126, 182, 3 }, { 134, 188, 3 }, { 126, 196, 3 }, { 116, 192, 3 }, { 110, 184, 3 },
		{ 136, 196, 3 }, { 125, 190, 6 }, { 108, 212, 6 }, { 140, 200, 0 }, { 128, 170, 0 }, { 112, 168, 0 } };

	const string S = "/Scenario/";

	static void Scenario()
	{
		At(S + "Ground", 130, 0, 155).layer = ground_layer;
		BoxCollider ground = A<BoxCollider>(S + "Ground");
		ground.size = new Vector3(220, 1, 260);
		ground.center = new Vector3(0, -0.55f, 0);

		// houses, each with its mailbox (available while the house stands) and a fire focus
		A<HousesController>(S + "Houses");
		for (int i = 0; i < houses.GetLength(0); i++)
		{
			string h = S + "Houses/House" + (i + 1), m = h + "/Mailbox/mail";
			At(h, houses[i, 0], 0, houses[i, 1]);
			A<House>(h).house_type = (House.HOUSE_TYPE)(int)houses[i, 2];
			Local(h + "/Mailbox", 4, 0, -5);
			N(h + "/Mailbox/selection_base");
			Box(m, 1.5f, 2, 1.5f, true);
			A<MailIcon>(m).id_mail_box = i + 1;
			Local(m + "/Mail_icon", 0, 2.5f, 0);
			Local(h + "/Point" + i, 0, 2, 0);
			A<FireFocus_Point>(h + "/Point" + i);
		}

		// the post point hides itself (its Start) before its building, unbought, goes (SpecialBuilding's Start);
		// the hospital's entry stays outside the building, so that it finds the injured child once, while that is still shown
		for (int i = 0; i < buildings.Length; i++)
			At(S + buildings[i], building_at[i, 0], 0, building_at[i, 1]);
		Zone<GetPostMailPoint>(S + "Post Office/Post_pack", 154, 140, 2, 2);
		for (int i = 0; i < buildings.Length; i++)
			A<SpecialBuilding>(S + buildings[i]).id_building = 101 + i;
		const string gas = S + "Gas Station/", hos = S + "Hospital/", pol = S + "Police Station/";
		Zone<FuelStationController>(gas + "fuel_zone", 179, 205, 6, 10);
		At(gas + "restart_position", 170, 0, 210);
		HospitalController hospital = Zone<HospitalController>(S + "hospital_entry", 150, 112, 3, 2);
		hospital.point_inside = At(hos + "point_inside", 150, 0, 104).transform;
		hospital.point_outside1 = At(hos + "point_outside1", 146, 0, 116).transform;
		hospital.point_outside2 = At(hos + "point_outside2", 154, 0, 116).transform;
		hospital.hospital_entry2 = At(hos + "hospital_entry2", 156, 0, 112);
		Zone<JailController>(pol + "jail", 124, 106, 5, 5);
		Zone<entreRestaurantController>(S + "Restaurant/entry_restaurant", 148, 189, 3, 3);
		foreach (string arrows in new[] { gas, pol, S + "Shop1/" })
			SceneKit.Hide(arrows + "place_arrows");
		At(gas + "place_arrows", 179, 2, 205);
		At(pol + "place_arrows", 124, 2, 106);

		// the shop and the merchant's charge (hooked by the van through its hook_collider)
		At(S + "Shop1", 140, 0, 176);
		At(S + "Shop1/place_arrows", 140, 2, 170);
		Zone<entryShopController>(S + "Shop1/entry_shop", 140, 170, 6, 6);
		ShopController shop = A<ShopController>(S + "Shop1");
		shop.empty_shop_advice = Local(S + "Shop1/empty_shop_advice", 0, 4, 0);
		At(S + "Shop2", 160, 0, 180);
		At(S + "ChargeZone", 140, 0, 128);
		shop.charge = A<ChargeController>(S + "ChargeZone/Charge").gameObject;
		Box(S + "ChargeZone/Charge/hook_collider", 2, 1.5f, 2, true);
		A<ScenarioGOaccess>("/Scenario").charge = shop.charge;

		// other improvements: street lights and hydrants break and are repaired; rubbish points; roads for the earthquake
		Brittle(S + "Electric system/Lights/Streetlight", lights_at, 4);
		Brittle(S + "Water system/Hydrant", hydrants_at, 2);
		A<BrittleObjectsController>(S + "Electric system/Lights");
		A<BrittleObjectsController>(S + "Water system");
		N(S + "Green zones");
		A<RubishController>(S + "Trashes");
		for (int i = 0; i < trashes_at.Length / 2; i++)
		{
			At(S + "Trashes/Point" + (i + 1), trashes_at[2 * i], 0, trashes_at[2 * i + 1]);
			A<RubishPoint>(S + "Trashes/Point" + (i + 1)).id_Rubish = i + 1;
		}
		A<RoadsController>(S + "Roads");
		for (int i = 0; i < roads_at.Length / 2; i++)
			At(S + "Roads/Road" + (i + 1), roads_at[2 * i], 0, roads_at[2 * i + 1]);
		At(S + "Roads/Bus_zone1", 110, 0, 94);
		At(S + "Roads/Bus_zone2", 150, 0, 216);
		foreach (string stop in new[] { "Bus_zone1/", "Bus_zone2/" })
		{
			N(S + "Roads/" + stop + "Bus");
			N(S + "Roads/" + stop + "NoBus");
		}

		// cats get stuck up high at these points
		A<CatFocusController>(S + "Cat_points");
		for (int i = 0; i < cats_at.Length / 2; i++)
			At(S + "Cat_points/Point" + (i + 1), cats_at[2 * i], 3, cats_at[2 * i + 1]);
		Zone<GetCurePoint>(S + "Cure_pack", 136, 118, 2, 2);

		for (int i = 0; i < tutorial.Length; i++)
		{
			string p = S + "Tutorial/" + tutorial[i];
			if (tutorial_at[i, 2] > 0)
				Zone<TutorialPointController>(p, tutorial_at[i, 0], tutorial_at[i, 1], tutorial_at[i, 2], tutorial_at[i, 2]);
			else
				At(p, tutorial_at[i, 0], 0, tutorial_at[i, 1]);
			SceneKit.Hide(p);
		}
	}

	// Street lights or hydrants (Name1..N) at x, z pairs: triggers of that height a worker touches, with the broken_icon above.
	static void Brittle(string path, float[] at, float height)
	{
		for (int i = 0; i < at.Length / 2; i++)
		{
			string p = path + (i + 1);
			At(p, at[2 * i], 0, at[2 * i + 1]);
			Box(p, 1, height, 1, true);
			A<BrittleObject>(p);
			Local(p + "/broken_icon", 0, height + 0.5f, 0);
		}
	}
}
