// Part of the host that plays Unity's part: the game's two scenes, as Unity's build settings list them.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.StandIn;

public static class Scenes
{
	// Registers MainLoad (the loading screen, first in the build) and Cities_demo (the town), then loads MainLoad as Unity does at launch.
	public static void Start()
	{
		Runtime.RegisterScene("MainLoad", MainLoad);
		Runtime.RegisterScene("Cities_demo", () => { Town.Build(); Guis.Build(); SceneKit.Finish(); });
		Runtime.LoadScene("MainLoad");
	}

	static void MainLoad()
	{
		const string t = "/MainTitle";
		SceneKit.UI(t);
		SceneKit.Add<Canvas>(t);
		SceneKit.Add<CanvasGroup>(t);
		MainLoadScene load = SceneKit.Add<MainLoadScene>(t);
		load.MainTitle_GO = SceneKit.Node(t);
		load.background = SceneKit.Add<Image>(t + "/background").gameObject;
		load.loading_text = SceneKit.Add<Text>(t + "/loading_text");
		SceneKit.Finish();
	}
}
