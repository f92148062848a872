// The host's side of the Unity stand-in (scenes, frame loop, input), written for ChibiTown's player and tests.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.StandIn
{
	public static class Runtime
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> to_destroy = new List<Object>();
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		internal static int frame;
		static int hold;

		public static bool quit { get; internal set; }
		public static event Action frameUpdate;
		public static event Action reset;
		public static List<string> opened_urls = new List<string>();

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Replaces the scene (objects kept by DontDestroyOnLoad stay).
		public static void LoadScene(string name)
		{
			foreach (GameObject g in roots.ToArray())
				if (!g.kept) DestroyNow(g);
			Build(name);
		}

		// Creates the scene's objects; they wake up once the whole scene exists, as a loaded scene does.
		internal static void Build(string name)
		{
			Hold(scenes[name]);
			foreach (GameObject g in roots.ToArray()) Sync(g);
		}

		public static void Step()
		{
			Input.Apply();
			EventSystem.current.Apply();
			foreach (AsyncOperation op in loading.ToArray()) op.Advance();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.on && !b.started)
				{
					b.started = true;
					// Start goes through Send like any other message, and its return value is
					// dropped, so an IEnumerator Start only creates its iterator and its body
					// never runs here, unlike Unity, which runs such a Start as a coroutine.
					Send(b, "Start");
				}
			Call("Update");
			Resume(false);
			Call("LateUpdate");
			Physics.SendTriggers();
			try { frameUpdate?.Invoke(); }
			catch (Exception e) { Debug.LogException(e); }
			Resume(true);
			// Objects queued for destruction are removed only after frameUpdate and the
			// Resume(true) pass, so both still see them, whereas Unity finishes destruction after
			// the current Update loop and before rendering.
			while (to_destroy.Count > 0)
			{
				Object[] dying = to_destroy.ToArray();
				to_destroy.Clear();
				foreach (Object o in dying) DestroyNow(o);
			}
			frame++;
		}

		public static void Run(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds * Time.FPS); i > 0 && !quit; i--) Step();
		}

		public static void Reset()
		{
			foreach (GameObject g in roots) Forget(g);
			foreach (Object o in resources.Values) if (o is GameObject g) Forget(g);
			roots.Clear();
			behaviours.Clear();
			coroutines.Clear();
			to_destroy.Clear();
			loading.Clear();
			scenes.Clear();
			resources.Clear();
			opened_urls.Clear();
			frame = 0;
			quit = false;
			Input.Clear();
			EventSystem.current = new EventSystem();
			PlayerPrefs.Forget();
			AudioListener.volume = 1;
			Advertisements.Advertisement.testMode = false;
			reset?.Invoke();
		}

		public static void SetMouse(Vector3 screen_position, bool button_held) { Input.SetMouse(screen_position, button_held); }
		public static void SetTouches(params Touch[] touches) { Input.next_touches = touches; }
		public static void PressKey(KeyCode key) { Input.next_keys.Add(key); }
		public static void PointerOverUI() { EventSystem.current.next_over = true; }

		// An object registered here is an asset, out of the scene: never found, woken or updated; only its clones live.
		public static void RegisterResource(string path, Object o)
		{
			if (o is GameObject g)
			{
				g.asset = true;
				if (g.transform._parent is null) roots.Remove(g);
				else g.transform._parent.children.Remove(g.transform);
				g.transform._parent = null;
				Sync(g);
			}
			resources[path] = o;
		}

		internal static bool Holding { get { return hold > 0; } }
		internal static void Hold(Action build)
		{
			hold++;
			try { build(); }
			finally { hold--; }
		}

		internal static void Sync(GameObject g)
		{
			if (Holding) return;
			foreach (Component c in g.components.ToArray()) c.Sync();
			foreach (Transform t in g.transform.children.ToArray()) Sync(t.gameObject);
		}

		internal static List<GameObject> AllObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject g in roots) AddTree(all, g.transform);
			return all;
		}
		static void AddTree(List<GameObject> all, Transform t)
		{
			all.Add(t.gameObject);
			foreach (Transform c in t.children) AddTree(all, c);
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.on && b.started) Send(b, message);
		}

		static void Resume(bool end_of_frame)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Ready(end_of_frame)) c.Resume();
			coroutines.RemoveAll(c => c.done);
		}

		// Calls the script's method of that name (any access, no argument or one), as Unity sends messages.
		internal static bool Send(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}
		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (c.Name == name && c.GetParameters().Length <= 1) { m = c; break; }
			return methods[(type, name)] = m;
		}

		// To every script on an active object.
		internal static void SendAll(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) Send(b, message);
		}

		// OnDisable for what was on, then the object and everything below it compare equal to null.
		static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.transform.parent is null) roots.Remove(g);
				else g.transform.parent.children.Remove(g.transform);
				Kill(g);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.Sync();
				c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
			}
			else o.destroyed = true;
			behaviours.RemoveAll(b => b.destroyed);
		}
		static void Kill(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components.ToArray())
			{
				c.destroyed = true;
				c.Sync();
			}
			foreach (Transform t in g.transform.children.ToArray()) Kill(t.gameObject);
		}
		static void Forget(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform t in g.transform.children) Forget(t.gameObject);
		}
	}
}
