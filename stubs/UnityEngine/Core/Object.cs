// Stand-in for Unity's Object (UnityEngine), written for ChibiTown's scripts.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Object
	{
		static int count;
		string _name = "";
		internal bool destroyed;
		internal readonly int id = ++count;

		// A component's name is its object's name.
		public string name
		{
			get { return this is Component c ? c.go.name : _name; }
			set
			{
				if (this is Component c) c.go.name = value;
				else _name = value;
			}
		}

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object o) { return o is Object x ? this == x : o == null && !Alive(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original); }
		public static void Destroy(Object o) { Runtime.to_destroy.Add(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			// A child's call here keeps its whole root, while Unity keeps only root objects and
			// logs a warning for a child.
			Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
			t.root.gameObject.kept = true;
		}
	}
}
