// Stand-in for Unity's GameObject (UnityEngine), written for ChibiTown's scripts.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active_self = true, kept, asset;
		/// <summary>
		/// Any string is taken as a tag here, while Unity throws when a tag not defined in the
		/// project is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		// typeof(RectTransform) among the types makes a UI object, as in Unity.
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = (Transform)Attach(Array.IndexOf(types, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
			Runtime.roots.Add(this);
			foreach (Type t in types)
				if (t != typeof(RectTransform)) AddComponent(t);
		}

		public bool activeSelf { get { return active_self; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && active_self && (transform._parent is null ? !asset : transform._parent.go.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active_self == value) return;
			active_self = value;
			Runtime.Sync(this);
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour m) Runtime.behaviours.Add(m);
			return c;
		}

		public Component AddComponent(Type type)
		{
			Component c = Attach(type);
			Runtime.Sync(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (c is T t) found.Add(t);
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found, includeInactive);
		}

		// To every script of an active object, as in Unity.
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m) received |= Runtime.Send(m, methodName, value);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Path from a root ("/A/B") or from any object ("A/B"); active objects only.
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			List<GameObject> starts = name.StartsWith("/") ? new List<GameObject>(Runtime.roots) : Runtime.AllObjects();
			foreach (GameObject g in starts)
			{
				if (g.name != parts[0] || !g.activeInHierarchy) continue;
				Transform t = g.transform.Walk(parts, 1, true);
				if (t != null) return t.gameObject;
			}
			return null;
		}
	}
}
