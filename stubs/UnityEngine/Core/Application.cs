// Stand-in for Unity's Application (UnityEngine), written for ChibiTown's scripts.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Application
	{
		// The stand-in's clock always runs at 30 frames a second.
		public static int targetFrameRate { get; set; } = Time.FPS;

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return new AsyncOperation(levelName); }

		public static void Quit()
		{
			Runtime.SendAll("OnApplicationQuit");
			PlayerPrefs.Save();
			Runtime.quit = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
			Runtime.opened_urls.Add(url);
		}
	}
}
