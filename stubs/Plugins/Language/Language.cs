// Stand-in for the Language localisation plug-in, written from ChibiTown's calls: texts from Resources/Languages/<code>.txt.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

// Each language file holds lines "Sheet.key=text"; lines without '=' are ignored.
public static class Language
{
	static string current;
	static Dictionary<string, string> texts;

	static Language() { Runtime.reset += () => { current = null; texts = null; }; }

	public static string Get(string key) { return Get(key, "General"); }

	// A key the texts lack comes back as itself.
	public static string Get(string key, string sheet)
	{
		load();
		string text;
		return texts.TryGetValue(sheet + "." + key, out text) ? text : key;
	}

	public static bool SwitchLanguage(string code)
	{
		TextAsset file = Resources.Load<TextAsset>("Languages/" + code);
		if (file == null) return false;
		texts = new Dictionary<string, string>();
		foreach (string line in file.text.Split('\n')) {
			int i = line.IndexOf('=');
			if (i > 0) texts[line.Substring(0, i)] = line.Substring(i + 1).TrimEnd('\r');
		}
		current = code;
		return true;
	}

	public static string CurrentLanguage()
	{
		load();
		return current;
	}

	// Starts in the language the game saved ("lang"), else English.
	static void load()
	{
		if (current != null) return;
		string saved = PlayerPrefs.GetString("lang");
		if (saved == "" || !SwitchLanguage(saved)) SwitchLanguage("EN");
	}
}
