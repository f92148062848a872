// Part of the host that plays Unity's part: the canvas's panels (buy, improvements, inventory, shop, restaurant, store, options...) and the UI templates.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.StandIn;

public static partial class Guis
{
	static void BuildPanels(Main main)
	{
		HousesController houses = SceneKit.Add<HousesController>("/Scenario/Houses");

		const string b = "/Canvas/BuyGUI/";
		BuyGUI bg = C<BuyGUI>(b);
		bg.house_controller = houses;
		bg.buyHouseGUI = Go(b + "buy_house");
		bg.price_text = Txt(b + "buy_house/price");
		bg.descrip_text = Txt(b + "buy_house/descrip");
		bg.ok_button = Btn(b + "buy_house/ok", bg.buy);
		bg.title_text = Txt(b + "buy_house/ok/text");
		Btn(b + "buy_house/close", bg.hide);
		bg.buySpecialBuildingGUI = Go(b + "buy_special_building");
		bg.title_text2 = Txt(b + "buy_special_building/title");
		bg.price_text2 = Txt(b + "buy_special_building/price");
		bg.texture_buidling = Img(b + "buy_special_building/building");
		bg.texture_character = Img(b + "buy_special_building/character");
		bg.ok_button2 = Btn(b + "buy_special_building/ok", bg.buy);
		bg.title_text_special = Txt(b + "buy_special_building/ok/text");
		Btn(b + "buy_special_building/close", bg.hide);

		const string u = "/Canvas/UrbanGUI/";
		UrbanGUI ug = C<UrbanGUI>(u);
		ug.scroll_rect = C<ScrollRect>(u + "improvements/items");
		ug.items_scroll = (RectTransform)N(u + "improvements/items/itemsScroll").transform;
		GridLayoutGroup grid = C<GridLayoutGroup>(u + "improvements/items/itemsScroll");
		grid.cellSize = new Vector2(220, 300);
		grid.spacing = new Vector2(20, 0);
		Btn(u + "improvements/close", ug.hide);
		ug.dialog = C<CanvasGroup>(u + "dialog").gameObject;
		ug.dialog_text = Txt(u + "dialog/text");

		const string i = "/Canvas/InventoryGUI/";
		InventoryGUI ig = C<InventoryGUI>(i);
		ig.character_GUI = C<CharacterGUI>("/Canvas/MainGUI/Characters");
		ig.character_detail = Go(i + "inventory/character");
		ig.itemscroll = N(i + "inventory/items/itemsScroll");
		Btn(i + "inventory/close", ig.hide);

		const string r = "/Canvas/RaceGUI/";
		RaceGUI rg = C<RaceGUI>(r);
		rg.title = Txt(r + "title");
		rg.question = Txt(r + "question");
		rg.coins = Txt(r + "coins");
		Btn(r + "yes", rg.StartRace);
		Btn(r + "close", rg.hide);

		const string w = "/Canvas/RewardsGUI/";
		RewardsGUI wg = C<RewardsGUI>(w);
		wg.house_controller = houses;
		wg.coins_text = Txt(w + "coins");
		Btn(w + "collect", wg.collect);
		Btn(w + "close", wg.hide);
		main.rewards_GUI = wg;

		AdsManager ads = SceneKit.Add<AdsManager>("/Main");
		ads.ads_panel = Go("/Canvas/AdsGUI");
		Btn("/Canvas/AdsGUI/watch", ads.ShowAd);
		Btn("/Canvas/AdsGUI/close", ads.HideGUI);

		const string o = "/Canvas/OptionsGUI/";
		OptionsGUI og = C<OptionsGUI>(o);
		og.title_text = Txt(o + "title");
		og.language_text = Txt(o + "language");
		foreach (string lang in new[] { "EN", "ES", "CA" })
			Btn(o + lang, () => og.changeLanguage(lang));
		og.en_enable = Go(o + "EN/enable");
		og.es_enable = Go(o + "ES/enable");
		og.ca_enable = Go(o + "CA/enable");
		og.music_text = Txt(o + "music");
		Toggle music = C<Toggle>(o + "music_toggle");
		music.onValueChanged.AddListener(og.optionsChangeMusic);
		og.toogle_music = music.gameObject;
		Btn(o + "reset", main.reset);
		og.reset_app = Txt(o + "reset/text");
		Btn(o + "close", og.hide);

		const string a = "/Canvas/RateGUI/";
		RateGUI ag = C<RateGUI>(a);
		ag.rate_msg = Txt(a + "message");
		Btn(a + "yes", ag.rateApp);
		ag.yes_text = Txt(a + "yes/text");
		Btn(a + "later", ag.Later);
		ag.later_text = Txt(a + "later/text");
		Btn(a + "never", ag.Never);
		ag.never_text = Txt(a + "never/text");
	}

	static void BuildShops()
	{
		const string s = "/Canvas/ShopGUI/";
		ShopGUI sg = C<ShopGUI>(s);
		sg.shop_title = Txt(s + "shop/title");
		sg.itemscroll = N(s + "shop/items/itemsScroll");
		sg.shopping_bag_scroll = N(s + "shopping_bag/items/itemsScroll");
		sg.scale_anim = C<TweenScaleAnimation>(s + "shopping_bag");
		sg.price = Txt(s + "shopping_bag/price");
		sg.buy_button = Btn(s + "shopping_bag/buy", sg.buy).gameObject;
		sg.buy_text = Txt(s + "shopping_bag/buy/text");
		sg.close_button = Btn(s + "close", sg.hide).gameObject;

		const string r = "/Canvas/RestaurantGUI/";
		RestaurantGUI rg = C<RestaurantGUI>(r);
		rg.menu_GUI = N(r + "menu");
		rg.pantry_GUI = N(r + "pantry");
		rg.character1 = Go(r + "Chefman");
		rg.character2 = Go(r + "Chefwoman");
		rg.shopping_bag = Icon(r + "shopping_bag");
		for (int i = 0; i < rg.slots.Length; i++)
		{
			rg.slots[i] = C<DropZone>(r + "slot" + (i + 1));
			Button slot = Btn(r + "slot" + (i + 1) + "/icon", null);
			slot.onClick.AddListener(() => rg.removeObjectForCook(slot));
			rg.slots[i].object_icon = slot.GetComponent<Image>();
		}
		rg.cook_button = Btn(r + "cook", rg.Cook).gameObject;
		rg.cook_text = Txt(r + "cook/text");
		rg.result_image = Go(r + "result");
		rg.recipe_panel = Go(r + "recipe");
		rg.ingredient1 = Go(r + "recipe/ingredient1");
		rg.ingredient1_icon = Img(r + "recipe/ingredient1/icon");
		rg.ingredient2 = Go(r + "recipe/ingredient2");
		rg.ingredient2_icon = Img(r + "recipe/ingredient2/icon");
		rg.ingredient3 = Go(r + "recipe/ingredient3");
		rg.ingredient3_icon = Img(r + "recipe/ingredient3/icon");
		rg.ingredient4 = Go(r + "recipe/ingredient4");
		rg.ingredient4_icon = Img(r + "recipe/ingredient4/icon");
		rg.result_icon = Img(r + "recipe/result");
		rg.close_button = Btn(r + "close", rg.hide).gameObject;
	}

	static void BuildStore(Main main)
	{
		const string a = "/Canvas/AddCoinsGUI/", p = a + "market_items/";
		AddCoinsGUI ag = C<AddCoinsGUI>(a);
		ag.market_items = N(p);
		Btn(p + "pack1", () => ag.buyPack(1000));
		ag.buy_text1 = Txt(p + "pack1/text");
		ag.price_text1 = Txt(p + "price1");
		ag.sale_background = Img(p + "pack2_background");
		ag.normal_buy_button = Btn(p + "pack2", () => ag.buyPack(5000)).gameObject;
		ag.buy_text2 = Txt(p + "pack2/text");
		ag.sale_buy_button = Btn(p + "pack2_sale", () => ag.buyPack(50002)).gameObject;
		ag.buy_text_sale = Txt(p + "pack2_sale/text");
		ag.price_text2 = Txt(p + "price2");
		ag.sale = Go(p + "sale");
		ag.fake_price = Go(p + "fake_price");
		ag.fake_price_text = Txt(p + "fake_price/text");
		Btn(p + "pack3", () => ag.buyPack(10000));
		ag.buy_text3 = Txt(p + "pack3/text");
		ag.price_text3 = Txt(p + "price3");
		ag.waiting_message = Go(a + "waiting_message");
		ag.waiting_message_text = Txt(a + "waiting_message/text");
		Btn(a + "close", ag.hide);

		const string g = "/Canvas/ParentalGateGUI/";
		ParentalGateGUI pg = C<ParentalGateGUI>(g);
		ag.ParentalGate_GUI = pg;
		pg.AddCoins_GUI = ag;
		pg.title_text = Txt(g + "title");
		pg.message_text = Txt(g + "message");
		pg.op1_tx = Txt(g + "op1");
		pg.op2_tx = Txt(g + "op2");
		Text[] sols = new Text[4];
		for (int i = 0; i < sols.Length; i++)
		{
			int id = i;
			Btn(g + "solution" + (i + 1), () => pg.checkSolution(id));
			sols[i] = Txt(g + "solution" + (i + 1) + "/text");
		}
		pg.sol1 = sols[0];
		pg.sol2 = sols[1];
		pg.sol3 = sols[2];
		pg.sol4 = sols[3];
		Btn(g + "close", pg.close);
	}

	// The UI templates the scripts instantiate (TemplatesActivity takes every child of /Templates), and the UI/item prefab.
	static void Templates()
	{
		const string t = "/Templates/";
		Item(t + "item");
		// Resources.Load with the path "UI/item" gets this registered clone, made from the scene's
		// item template after Item has built its children; Unity would instead load a prefab asset
		// kept under a Resources folder.
		GameObject prefab = Object.Instantiate(SceneKit.Node(t + "item"));
		prefab.name = "item";
		Runtime.RegisterResource("UI/item", prefab);

		foreach (string kind in new[] { "Improve", "Improve_other" })
		{
			string k = t + kind + "/";
			Go(t + kind);
			Img(k + "sprite");
			Txt(k + "title_name");
			Go(k + "price_background");
			Txt(k + "price");
			Btn(k + "Buy_Button", null);
			Txt(k + "Buy_Button/Text");
		}
		const string v = t + "Improve/";
		Bar(v + "stateBar1");
		Bar(v + "stateBar2");
		Btn(v + "Improve_Button", null);
		Txt(v + "Improve_Button/Text");
		Go(v + "completed");
		Txt(v + "completed/completed_text");
		Btn(v + "lock", null);

		// feedbacks fly to the stat they change
		string[,] feedbacks = { { "MONEY", "Coin" }, { "COINS", "Coin" }, { "APPEAL", "appeal_icon" }, { "CLEANING", "cleanning_icon" }, { "POPULATION", "population_icon" } };
		for (int i = 0; i < feedbacks.GetLength(0); i++)
		{
			C<TweenPositionAnimation>(t + feedbacks[i, 0] + "_feedback").dest = N("/Canvas/MainGUI/" + feedbacks[i, 1]).transform;
			Img(t + feedbacks[i, 0] + "_feedback");
		}
		C<TweenPositionAnimation>(t + "bought_item");
		Img(t + "bought_item");
		foreach (Transform template in SceneKit.Node("/Templates").transform)
			if (template.GetComponent<RectTransform>() != null)
				SceneKit.Hide("/Templates/" + template.name);
	}

	// A slot of a list (inventory, shop, pantry, menu): its icon and its number.
	static void Item(string path)
	{
		Btn(path, null);
		Icon(path + "/icon");
		Go(path + "/Number");
		Txt(path + "/Number/number");
		Go(path + "/Number/star");
	}
}
