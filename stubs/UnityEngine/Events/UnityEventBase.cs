// Stand-in for Unity's UnityEventBase (UnityEngine.Events), written for ChibiTown's scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> calls = new List<Delegate>();

		public void RemoveAllListeners() { calls.Clear(); }

		// Instantiate: listeners on objects inside the copied hierarchy move to the copies, as inspector-wired calls do.
		internal UnityEventBase Copy(Dictionary<object, object> map)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
			foreach (Delegate d in calls)
				copy.calls.Add(d.Target != null && map.TryGetValue(d.Target, out object target) ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d);
			return copy;
		}
	}
}
