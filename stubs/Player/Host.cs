// Part of the host that plays Unity's part: the player's typed commands (see GAPS.md section 5), for the console and for tests.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.StandIn;

public static class Host
{
	// the loading screen, the GUIs, and the town's own UI (buy icons, rubbish bags)
	static readonly string[] canvases = { "/MainTitle", "/Canvas", "/Scenario" };

	// Starts the game as Unity launches it: the first scene, MainLoad.
	public static void Start()
	{
		Scenes.Start();
	}

	// Runs one command line; returns what it prints.
	public static string Do(string line)
	{
		string[] w = line.Trim().Split(' ', 2);
		string arg = w.Length > 1 ? w[1].Trim() : "";
		float[] n = Numbers(arg);
		switch (w[0])
		{
			case "": return "";
			case "wait": Runtime.Run(n[0]); return "";
			case "click": return Click(arg);
			case "tap": return Tap(n.Length == 3 ? new Vector3(n[0], n[1], n[2]) : (Vector3?)null, arg);
			case "drag": Drag(new Vector2(n[0], n[1]), new Vector2(n[2], n[3])); return "";
			case "key": Runtime.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Runtime.Step(); return "";
			case "screen": return Screen();
			case "quit": Application.Quit(); return "";
		}
		return "unknown command: " + line + "\n";
	}

	static float[] Numbers(string arg)
	{
		string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] n = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			if (!float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]))
				return new float[0];
		return n;
	}

	// The finger presses, then lifts on a UI object: on the release its button's onClick fires (or its toggle flips), the pointer over UI both frames.
	// An exception thrown by the handler is logged and play goes on, as Unity's event system does.
	static string Click(string path)
	{
		GameObject go = Find(path);
		Button b = go == null ? null : go.GetComponent<Button>();
		Toggle t = go == null ? null : go.GetComponent<Toggle>();
		bool button = b != null && Clickable(b);
		if (!button && (t == null || !t.isActiveAndEnabled || !t.interactable))
			return "nothing to click at " + path + "\n";
		Press(true);
		try
		{
			if (button)
				b.onClick.Invoke();
			else
				t.isOn = !t.isOn;
		}
		catch (Exception e) { Debug.LogException(e); }
		Press(false);
		return "";
	}

	static void Press(bool held)
	{
		Runtime.SetMouse(Input.mousePosition, held);
		Runtime.PointerOverUI();
		Runtime.Step();
	}

	static bool Clickable(Button b)
	{
		Image image = b.GetComponent<Image>();
		return b.isActiveAndEnabled && b.interactable && (image == null || image.enabled);
	}

	// The finger taps where an object or a world point shows: down one frame, up the next.
	static string Tap(Vector3? point, string path)
	{
		if (point == null)
		{
			GameObject go = Find(path);
			if (go == null)
				return "nothing at " + path + "\n";
			point = go.transform.position;
		}
		Vector3 p = Camera.main.WorldToScreenPoint(point.Value);
		Touch(p, TouchPhase.Began, Vector2.zero);
		Touch(p, TouchPhase.Ended, Vector2.zero);
		return "";
	}

	// One finger across the screen: began, moved over a few frames, ended.
	static void Drag(Vector2 from, Vector2 to)
	{
		const int moves = 10;
		Vector2 step = (to - from) / moves;
		Touch(from, TouchPhase.Began, Vector2.zero);
		for (int i = 1; i <= moves; i++)
			Touch(from + step * i, TouchPhase.Moved, step);
		Touch(to, TouchPhase.Ended, Vector2.zero);
	}

	static void Touch(Vector2 p, TouchPhase phase, Vector2 delta)
	{
		Runtime.SetMouse(p, phase != TouchPhase.Ended);
		Runtime.SetTouches(new Touch { fingerId = 0, position = p, deltaPosition = delta, phase = phase });
		Runtime.Step();
	}

	// What a person reads: each shown text with its path, then each button that can be clicked.
	public static string Screen()
	{
		StringBuilder texts = new StringBuilder(), buttons = new StringBuilder();
		foreach (string root in canvases)
		{
			GameObject canvas = GameObject.Find(root);
			if (canvas == null)
				continue;
			foreach (Text t in canvas.GetComponentsInChildren<Text>())
				if (t.isActiveAndEnabled && t.color.a > 0 && !string.IsNullOrEmpty(t.text) && !Faded(t.transform))
					texts.Append(Path(t.transform)).Append(": ").Append(t.text.Replace("\n", " / ")).Append('\n');
			foreach (Button b in canvas.GetComponentsInChildren<Button>())
				if (Clickable(b) && !Faded(b.transform))
					buttons.Append("[button] ").Append(Path(b.transform)).Append('\n');
			foreach (Toggle t in canvas.GetComponentsInChildren<Toggle>())
				if (t.isActiveAndEnabled && t.interactable && !Faded(t.transform))
					buttons.Append("[toggle ").Append(t.isOn ? "on" : "off").Append("] ").Append(Path(t.transform)).Append('\n');
		}
		return texts.Append(buttons).ToString();
	}

	// Under a canvas group faded out to nothing.
	static bool Faded(Transform t)
	{
		CanvasGroup g = t.GetComponent<CanvasGroup>();
		return g != null && g.alpha <= 0 || t.parent != null && Faded(t.parent);
	}

	// An object's path; "name[k]" is the k-th of same-named shown siblings after the first (e.g. the buy icons' clones).
	static string Path(Transform t)
	{
		if (t.parent == null)
			return "/" + t.name;
		int k = 0;
		foreach (Transform s in t.parent)
			if (s == t)
				break;
			else if (s.name == t.name && s.gameObject.activeInHierarchy)
				k++;
		return Path(t.parent) + "/" + t.name + (k > 0 ? "[" + k + "]" : "");
	}

	// The shown object at a path as Path writes it.
	static GameObject Find(string path)
	{
		string[] parts = path.Trim('/').Split('/');
		GameObject go = GameObject.Find("/" + parts[0]);
		for (int i = 1; i < parts.Length && go != null; i++)
		{
			string name = parts[i];
			int k = 0, cut = name.LastIndexOf('[');
			if (name.EndsWith("]") && cut > 0 && int.TryParse(name.Substring(cut + 1, name.Length - cut - 2), out k))
				name = name.Substring(0, cut);
			Transform found = null;
			foreach (Transform c in go.transform)
				if (found == null && c.name == name && c.gameObject.activeInHierarchy && k-- == 0)
					found = c;
			go = found == null ? null : found.gameObject;
		}
		return go;
	}
}
