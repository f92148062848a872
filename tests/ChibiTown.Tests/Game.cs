// Plays the game for a test as the host does: the host's scenes, the game's own start, the player's typed commands.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game : IDisposable
{
	/// <summary>
	/// Each game gets its own temp prefs file, which is deleted on Dispose.
	/// </summary>
	readonly string prefs_file = Path.GetTempFileName();

	// Starts from saved progress: "key=value" int prefs, written before the first scene loads.
	public Game(params string[] prefs)
	{
		// This is set before Runtime.Reset and Host.Start, so the game reads and writes this file.
		Environment.SetEnvironmentVariable("CHIBITOWN_PREFS", prefs_file);
		Runtime.Reset();
		// A fixed seed makes the order of offered missions repeat from run to run.
		UnityEngine.Random.InitState(1);
		foreach (string p in prefs)
			PlayerPrefs.SetInt(p.Split('=')[0], int.Parse(p.Split('=')[1]));
		PlayerPrefs.Save();
		Host.Start();
	}

	// A returning player past the given tutorials, with coins.
	public static Game After(int tutorials, int coins, params string[] prefs)
	{
		// After(4, 1000, a) gives tutorial1..tutorial4, the coins, firstInit, then a: seven
		// entries.
		string[] all = new string[tutorials + 2 + prefs.Length];
		for (int i = 1; i <= tutorials; i++)
			all[i - 1] = "tutorial" + i + "=1";
		all[tutorials] = "soomla_balance_Coins=" + coins;
		all[tutorials + 1] = "firstInit=1";
		prefs.CopyTo(all, tutorials + 2);
		return new Game(all);
	}

	// Runs typed commands; returns what they print.
	public string Do(params string[] commands)
	{
		string output = "";
		foreach (string c in commands)
			output += Host.Do(c);
		return output;
	}

	/// <summary>
	/// This is read from the host on every access, so it always shows the current screen.
	/// </summary>
	public string Screen { get { return Host.Do("screen"); } }

	public static int Coins { get { return PlayerPrefs.GetInt("soomla_balance_Coins"); } }

	public void Dispose()
	{
		Runtime.Reset();
		File.Delete(prefs_file);
	}
}
