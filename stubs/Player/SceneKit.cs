// Part of the host that plays Unity's part: makes scene objects by path, as Unity's scene files would hold them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public static class SceneKit
{
	static Dictionary<string, GameObject> nodes = new Dictionary<string, GameObject>();
	static List<GameObject> hidden = new List<GameObject>();

	// A build cut short (a test's failure) leaves nothing behind for the next one.
	static SceneKit()
	{
		Runtime.reset += () => { nodes.Clear(); hidden.Clear(); };
	}

	// The object at a path such as "/Scenario/Houses/House1", made (with its parents) if missing.
	// New roots stay inactive while the scene is built, so that Awake runs once every field is set.
	// Objects under /Canvas are UI objects (with a RectTransform).
	public static GameObject Node(string path)
	{
		return Make(path, false);
	}

	// The same for a UI object outside /Canvas (e.g. a UI template): it and its missing parents below the root get a RectTransform.
	public static GameObject UI(string path)
	{
		return Make(path, true);
	}

	static GameObject Make(string path, bool ui)
	{
		path = "/" + path.Trim('/');
		GameObject go;
		if (nodes.TryGetValue(path, out go))
			return go;
		int cut = path.LastIndexOf('/');
		string name = path.Substring(cut + 1);
		go = ui || path.StartsWith("/Canvas") ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (cut == 0)
			go.SetActive(false);
		else
			go.transform.SetParent(Make(path.Substring(0, cut), ui && path.IndexOf('/', 1) < cut).transform, false);
		nodes[path] = go;
		return go;
	}

	public static GameObject Node(string path, float x, float y, float z)
	{
		GameObject go = Node(path);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	// The component T on the object at path, added if missing.
	public static T Add<T>(string path) where T : Component
	{
		GameObject go = Node(path);
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}

	// Marks an object inactive in the scene (as unticked in Unity's inspector).
	public static GameObject Hide(string path)
	{
		GameObject go = Node(path);
		hidden.Add(go);
		return go;
	}

	// Ends a scene's build: hidden objects go inactive, then every root comes alive.
	public static void Finish()
	{
		foreach (GameObject go in hidden)
			go.SetActive(false);
		foreach (KeyValuePair<string, GameObject> n in nodes)
			if (n.Key.LastIndexOf('/') == 0 && !hidden.Contains(n.Value))
				n.Value.SetActive(true);
		nodes.Clear();
		hidden.Clear();
	}
}
