// Part of the host that plays Unity's part: the Cities_demo scene's /Canvas (every GUI the scripts reach), wired as Unity's inspector would.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Guis
{
	// The GUIs in the canvas's drawing order (HelperGUI has seven below it: HelperActivity moves it 7 down and back).
	static readonly string[] order = { "MainGUI", "FeedbackGUI", "EventGUI", "BuyGUI", "UrbanGUI", "InventoryGUI", "ShopGUI", "RestaurantGUI",
		"HelperGUI", "RaceGUI", "RewardsGUI", "AdsGUI", "AddCoinsGUI", "ParentalGateGUI", "OptionsGUI", "RateGUI", "promo", "TitleGUI", "Fade" };

	static GameObject N(string path) { return SceneKit.UI(path); }
	static T C<T>(string path) where T : Component { SceneKit.UI(path); return SceneKit.Add<T>(path); }
	static Text Txt(string path) { return C<Text>(path); }
	static Image Img(string path) { return C<Image>(path); }
	static GameObject Go(string path) { return Img(path).gameObject; }

	// A button at path whose onClick calls the action (none: the scripts set it).
	static Button Btn(string path, UnityAction action)
	{
		Img(path);
		Button b = C<Button>(path);
		if (action != null)
			b.onClick.AddListener(action);
		return b;
	}

	// An icon that bounces when a feedback lands on it.
	static GameObject Icon(string path)
	{
		C<TweenScaleAnimation>(path);
		return Go(path);
	}

	static stateBar Bar(string path)
	{
		stateBar bar = C<stateBar>(path);
		for (int i = 0; i < bar.slots.Length; i++)
			bar.slots[i] = Img(path + "/slot" + (i + 1));
		return bar;
	}

	// A point of the tutorials, in the town.
	static GameObject Point(string name) { return SceneKit.Node("/Scenario/Tutorial/" + name); }

	public static void Build()
	{
		C<Canvas>("/Canvas");
		foreach (string name in order)
			N("/Canvas/" + name);
		Main main = SceneKit.Add<Main>("/Main");
		Templates();
		BuildMain(main);
		BuildPanels(main);
		BuildShops();
		BuildStore(main);
	}
}
