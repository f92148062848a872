// Part of the host that plays Unity's part: the town's characters (/Agents), its people (/PNJs, /Mailboxes) and the world templates.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Town
{
	// the player's characters (UrbanActivity's list) and where they stand
	static readonly string[] agents = { "Workerman", "Workerwoman", "Firewoman", "Fireman", "Policeman", "Policewoman",
		"Doctorman", "Doctorwoman", "Chefman", "Chefwoman", "Postwoman" };
	static readonly float[,] agent_at = { { 120, 175 }, { 124, 177 }, { 158, 170 }, { 155, 170 }, { 115, 142 }, { 119, 142 },
		{ 140, 115 }, { 144, 115 }, { 140, 185 }, { 144, 185 }, { 155, 142 } };
	static readonly string[] dishes = { "burguer", "pizza", "taco", "hotdog", "sandwitch", "icecream", "smoothie", "donut", "cake", "juice", "coffee" };
	const int citizens = 10;

	// A walker's body: the mesh child that animates (and steps), and its skinned body (tinted when ill).
	static AnimationController Body(string p)
	{
		AnimationController anim = A<AnimationController>(p + "/mesh");
		anim.anim = A<Animation>(p + "/mesh");
		A<AudioSource>(p + "/mesh");
		A<SkinnedMeshRenderer>(p + "/mesh/body");
		return anim;
	}

	// A walker on the traffic routes (its crash ray from in front of its chest).
	static AgentRoute Walker(string p, float x, float z)
	{
		At(p, x, 0, z);
		AgentRoute route = A<AgentRoute>(p);
		route.animation_controller = Body(p);
		route.ray = Local(p + "/ray", 0, 0.5f, 0.6f);
		route.traffic_controller = traffic;
		return route;
	}

	// What a character carries in front of it, hidden until carried (the vaccine touches those it cures).
	static GameObject Held(string path, bool trigger)
	{
		SceneKit.Hide(path);
		if (trigger)
			Box(path, 1.5f, 2, 2.5f, true);
		return Local(path, 0, trigger ? 0 : 1, 0.6f);
	}

	static void Agents()
	{
		for (int i = 0; i < agents.Length; i++)
		{
			string name = agents[i], p = "/Agents/" + name;
			AgentRoute route = Walker(p, agent_at[i, 0], agent_at[i, 1]);
			route.car_mode = AgentRoute.AGENT_MODE.CONTROLLED;
			N(p).tag = "character";
			Box(p, 1, 2, 1, false);
			AgentController agent = A<AgentController>(p);
			agent.agent_route = route;
			agent.traffic_controller = traffic;
			agent.city_objects = N("/CityObjects");
			agent.b_inmune = name.StartsWith("Doctor");	// the epidemic spares those who cure it
			route.animation_controller.agentController = agent;

			if (name.StartsWith("Chef"))
			{
				ChefController chef = A<ChefController>(p);
				chef.anim = route.animation_controller;
				chef.shopping_bag_GO = Held(p + "/shopping_bag", false);
				chef.take_items = Local(p + "/take_items", 0, 1, 0.6f);
				foreach (string dish in dishes)
					SceneKit.Hide(p + "/take_items/" + dish);
				chef.entry_shop = N(S + "Shop1/entry_shop");
				chef.entry_restaurant = N(S + "Restaurant/entry_restaurant");
			}
			else if (name.StartsWith("Doctor"))
			{
				A<DoctorController>(p).vaccine = Held(p + "/vaccine", true);
				A<VaccineController>(p + "/vaccine").agent_controller = agent;
			}
			else if (name.StartsWith("Fire"))
			{
				FiremanController fireman = A<FiremanController>(p);
				fireman.CatFocus = A<CatFocusController>(S + "Cat_points");
				fireman.ladder = Local(p + "/ladder", 0, 0, 0.8f);
				SceneKit.Hide(p + "/ladder");
				Box(p + "/ladder", 1, 4.5f, 1, true);
				A<LadderController>(p + "/ladder");
				fireman.ladder_up_transform = Local(p + "/ladder/up", 0, 5, 0).transform;
				fireman.transform_fireman = N(p + "/mesh").transform;
			}
			else if (name == "Postwoman")
			{
				A<PostwomanController>(p).letters = Held(p + "/letters", false);
				MailboxesController mail = A<MailboxesController>("/Mailboxes");
				mail.Post_agent = agent;
				mail.GetPostMailPoint = N(S + "Post Office/Post_pack");
			}
		}
	}

	static void PNJs()
	{
		PNJController pnj = A<PNJController>("/PNJs");
		for (int i = 1; i <= citizens; i++)
		{
			string p = "/PNJs/Citizien " + i;
			int w = i % (walk.Length / 2);
			At(p, walk[2 * w], 0, walk[2 * w + 1]).tag = "pnj";
			Box(p, 1, 2, 1, true);
			CitizienController citizen = A<CitizienController>(p);
			citizen.animation_controller = Body(p);
			citizen.citizien_type = (CitizienController.CITIZIEN_TYPE)(i % 3);
		}

		// the thief walks the streets; a police character touching it catches it
		AgentRoute thief = Walker("/PNJs/Thief", 130, 196);
		thief.max_speed = 0.08f;
		Box("/PNJs/Thief", 1, 2, 1, true);
		A<ThiefController>("/PNJs/Thief").place_arrows = N(S + "Police Station/place_arrows");
		pnj.Thief = N("/PNJs/Thief");
		pnj.Injured = Zone<InjuredController>("/PNJs/Injured", 125, 125, 3, 3).gameObject;
		pnj.cure_pack = N(S + "Cure_pack");
		A<GetCurePoint>(S + "Cure_pack").pnj_controller = pnj;
		pnj.Car_breakable_list = new List<GameObject> { N("/Vehicles/Car1") };

		// the race pilot, who offers a race from time to time; under /Semaforos, which the race switches off and on (its OnEnable waits for a new race)
		Zone<PilotCollider>("/Semaforos/pilot", 120, 152, 2, 2);
		A<BoxCollider>("/Semaforos/pilot").enabled = false;
		Local("/Semaforos/pilot/Race_bubble", 0, 3, 0);
		SceneKit.Hide("/Semaforos/pilot/Race_bubble");
	}

	// A world object the finger clicks (an image with a button).
	static GameObject Clickable(string path, UnityEngine.Events.UnityAction click)
	{
		A<Image>(path);
		A<Button>(path).onClick.AddListener(click);
		return N(path);
	}

	// The templates the town's scripts instantiate (the UI ones are the GUI's).
	static void Templates()
	{
		const string t = "/Templates/";
		foreach (string plain in new[] { "selection_base", "explosion", "stars_explosion", "Particles_building_appear", "breakGround" })
			SceneKit.Hide(t + plain);
		// the earthquake's crack on a road: a flat trigger a worker walks onto to repair it
		Box(t + "breakGround", 4, 0.1f, 4, true);
		A<BreakGroundController>(t + "breakGround");

		SceneKit.Hide(t + "character_state");
		CharacterStateIcon state = A<CharacterStateIcon>(t + "character_state");
		state.bubble = A<Image>(t + "character_state/bubble");
		state.icon = A<Image>(t + "character_state/icon");

		SceneKit.Hide(t + "Fire");
		A<FireController>(t + "Fire");
		A<AudioSource>(t + "Fire");

		SceneKit.Hide(t + "Rubish_bag");
		Rubish_bag bag = A<Rubish_bag>(t + "Rubish_bag");
		bag.bag1 = Clickable(t + "Rubish_bag/bag1", bag.clickRubishBag);
		bag.bag2 = Clickable(t + "Rubish_bag/bag2", bag.clickRubishBag);

		// buy icons: child 3 shows the price
		foreach (string icon in new[] { "buy_house", "buy_special_building" })
		{
			SceneKit.Hide(t + icon);
			Clickable(t + icon, A<buy_iconController>(t + icon).showBuyGUI);
			foreach (string part in new[] { "/background", "/building", "/coin" })
				A<Image>(t + icon + part);
			A<Text>(t + icon + "/price");
		}

		// a cat stuck up high: the ladder touches "Cat", FiremanController reads the sprite of "cat"
		SceneKit.Hide(t + "CatIcon");
		A<CatIcon>(t + "CatIcon");
		Box(t + "CatIcon/Cat", 1, 1, 1, true);
		A<Image>(t + "CatIcon/Cat/cat");
	}
}
