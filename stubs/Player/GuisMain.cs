// Part of the host that plays Unity's part: the canvas's main GUIs (HUD, character panel, tutorial helper, missions, title).
using UnityEngine;
using UnityEngine.UI;

public static partial class Guis
{
	static void BuildMain(Main main)
	{
		const string m = "/Canvas/MainGUI/", c = m + "Characters/", f = m + "character_finder/";
		// the "-N" of a lost stat starts (hiding itself) before MainGUI starts and hides the HUD
		StatsTweenAnimation coins_down = Down(m + "coins_down"), appeal_down = Down(m + "appeal_down");
		MainGUI g = C<MainGUI>(m);
		EventGUI ev = C<EventGUI>("/Canvas/EventGUI");
		UrbanGUI urban = C<UrbanGUI>("/Canvas/UrbanGUI");
		CharacterGUI cg = C<CharacterGUI>(c);

		// stats
		Icon(m + "Coin");
		g.coins_text = Txt(m + "coins_text").gameObject;
		g.coins_down = coins_down;
		Icon(m + "population_icon");
		g.population_text = Txt(m + "population_text").gameObject;
		g.appeal_icon = Icon(m + "appeal_icon").GetComponent<Image>();
		g.appeal_bar = Bar(m + "appeal_bar");
		g.appeal_down = appeal_down;
		Icon(m + "cleanning_icon");
		g.cleanning_text = Txt(m + "cleanning_text").gameObject;
		g.cleanning_bar = Bar(m + "cleanning_bar");

		// buttons
		g.coundown = Btn(m + "countdown", ev.infoMissionBtn).gameObject;
		g.countdown_text = Txt(m + "countdown/countdown_text").gameObject;
		g.start_mission_btn = Btn(m + "start_mission", g.startMission).gameObject;
		Txt(m + "start_mission/start_mission_text");
		g.add_coins_btn = Btn(m + "add_coins", C<AddCoinsGUI>("/Canvas/AddCoinsGUI").show).gameObject;
		C<TweenScaleAnimation>(m + "add_coins");
		Btn(m + "options", C<OptionsGUI>("/Canvas/OptionsGUI").show);
		urban.improves_button = Btn(m + "improves_button", urban.enableSubMenu).gameObject;
		urban.submenu = N(m + "submenu");
		Go(m + "submenu/background");
		Btn(m + "submenu/vehicles", urban.showVehicles);
		Go(m + "submenu/separator");
		Btn(m + "submenu/others", urban.showOtherImproves);
		g.urban_GUI = urban;

		// compass
		g.arrow = (RectTransform)Go(m + "arrow").transform;
		g.distance = Txt(m + "arrow/distance");

		// map mode: the character finder and the collector houses
		characterFinderGUI finder = C<characterFinderGUI>(f);
		finder.myCanvas = SceneKit.Add<Canvas>("/Canvas");
		finder.character_GUI = cg;
		for (int i = 1; i <= 11; i++)
		{
			int id = i - 1;
			Btn(f + "character" + i, () => finder.selectCharacter(id));
		}
		SceneKit.Hide(f);
		g.character_finder = cg.character_finder = N(f);
		g.collector_houses = cg.collector_houses = N(m + "collectorHouses");
		Go(m + "collectorHouses/House2");

		// the selected character
		cg.main_GUI = g;
		cg.map_button = Btn(c + "map", cg.mapButtonClick).gameObject;
		cg.target_map_button = SceneKit.Node("/Camera_null");
		cg.character_button = Btn(c + "character", SceneKit.Add<MouseHitTarget>("/Camera_null").deselectAll);
		cg.characters_image = cg.character_button.gameObject;
		cg.character_objects = Btn(c + "objects", C<InventoryGUI>("/Canvas/InventoryGUI").show).gameObject;
		cg.object_icon = Go(c + "objects/icon");
		cg.number = Go(c + "objects/number");
		cg.quantity = Txt(c + "objects/number/quantity");
		SceneKit.Add<cameraShake>("/Camera_null/Main Camera").character_GUI = cg;

		BuildHelper();
		BuildEvents(ev);
		BuildTitle(main);
	}

	// "-N" that rises from a stat when it goes down.
	static StatsTweenAnimation Down(string path)
	{
		StatsTweenAnimation s = C<StatsTweenAnimation>(path);
		Img(path);
		s.text = Txt(path + "/text").gameObject;
		return s;
	}

	static void BuildHelper()
	{
		const string h = "/Canvas/HelperGUI/";
		HelperGUI hg = C<HelperGUI>(h);
		hg.lock_screen = Go(h + "lock_screen");
		hg.next_button = Btn(h + "dialog1", null);
		hg.dialog1 = hg.next_button.gameObject;
		hg.character_image = Go(h + "dialog1/character");
		hg.textComp = hg.textComp1 = Txt(h + "dialog1/text");
		hg.next = Go(h + "dialog1/next");
		hg.dialog2 = Go(h + "dialog2");
		hg.textComp2 = Txt(h + "dialog2/text");
		hg.arrow_image = Img(h + "arrow");
		hg.arrow = hg.arrow_image.gameObject;
		hg.arrow2 = Go(h + "arrow2");
		// the tutorials' points in the town
		hg.Tutorial1_point1 = Point("Tutorial1_point1");
		hg.Tutorial1_point2 = Point("Tutorial1_point2");
		hg.Tutorial1_point3 = Point("Tutorial1_point3");
		hg.Tutorial1_point4 = Point("Tutorial1_point4");
		hg.Tutorial1_point5 = Point("Tutorial1_point5");
		hg.Tutorial2_start_collider = Point("Tutorial2_start_collider");
		hg.StreetLight_point = Point("StreetLight_point");
		hg.car_point1 = Point("car_point1");
		hg.car_point2 = Point("car_point2");
		hg.rubbish_tutorial = Point("Rubbish_tutorial");
		hg.rubbish_tutorial2 = Point("Rubbish_tutorial2");
	}

	static void BuildEvents(EventGUI ev)
	{
		const string e = "/Canvas/EventGUI/";
		ev.Feedback_GUI = C<FeedbackGUI>("/Canvas/FeedbackGUI");
		ev.MissionGUI = Go(e + "MissionGUI");
		C<TweenScaleAnimation>(e + "MissionGUI");
		ev.mission_title = Txt(e + "MissionGUI/title");
		ev.mission_text = Txt(e + "MissionGUI/text");
		ev.character_detail = Go(e + "MissionGUI/character_detail");
		ev.character_detail2 = Go(e + "MissionGUI/character_detail2");
		Btn(e + "MissionGUI/start", ev.StartMission);
		ev.start_mission = Txt(e + "MissionGUI/start/text");
		ev.RewardGUI = Go(e + "RewardGUI");
		C<TweenScaleAnimation>(e + "RewardGUI");
		ev.reward1 = Txt(e + "RewardGUI/reward1");
		ev.reward2 = Txt(e + "RewardGUI/reward2");
		Btn(e + "RewardGUI/collect", ev.GetReward);
		ev.FailGUI = Go(e + "FailGUI");
		C<TweenScaleAnimation>(e + "FailGUI");
		ev.fail1 = Txt(e + "FailGUI/fail1");
		ev.fail2 = Txt(e + "FailGUI/fail2");
		Btn(e + "FailGUI/ok", ev.hide);
	}

	// The title over the town once it is loaded (TitleGUI looks for /Canvas/MainGUI when it starts).
	static void BuildTitle(Main main)
	{
		const string t = "/Canvas/TitleGUI/";
		TitleGUI tg = C<TitleGUI>(t);
		tg.main = main;
		tg.background = Go(t + "background");
		tg.background.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.5f);
		tg.title = Go(t + "title");
		tg.characters = C<CanvasGroup>(t + "characters").gameObject;
		tg.Start_btn = Btn(t + "start", tg.StartGame).gameObject;
		C<CanvasGroup>(t + "start").alpha = 0f;
		tg.start_text = Txt(t + "start/text");

		main.promo_image = Btn("/Canvas/promo", main.GoToMilazaAvatar).GetComponent<Image>();

		Img("/Canvas/Fade").color = Color.black;
		C<CanvasGroup>("/Canvas/Fade").alpha = 0f;
	}
}
