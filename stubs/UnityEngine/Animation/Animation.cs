// Stand-in for Unity's Animation (UnityEngine), written for ChibiTown's scripts: any clip plays for one second.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		[System.NonSerialized] double end = -1;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool isPlaying { get { return Time.time_now < end; } }

		public bool Play() { end = Time.time_now + 1; return true; }
		public void CrossFade(string animation) { Play(); }
		public void Stop() { end = -1; }
	}
}
