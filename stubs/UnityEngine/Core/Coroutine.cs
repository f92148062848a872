// Stand-in for Unity's Coroutine (UnityEngine), written for ChibiTown's scripts.
using System;
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal bool done;
		readonly IEnumerator routine;
		object wait;
		Coroutine waiter;
		int frame;
		double until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		// Whether what it yielded is over, in the frame's coroutine pass or its end-of-frame pass.
		internal bool Ready(bool end_of_frame)
		{
			if (wait is WaitForEndOfFrame) return end_of_frame;
			if (end_of_frame || Runtime.frame <= frame) return false;
			if (wait is Coroutine c) return c.done;
			if (wait is WWW w) return w.isDone;
			if (wait is AsyncOperation a) return a.isDone;
			return Time.time_now >= until - 1e-6;
		}

		internal void Resume()
		{
			try
			{
				if (!routine.MoveNext())
				{
					done = true;
					// The coroutine waiting on this one goes on at once, as in Unity.
					if (waiter != null && !waiter.done && waiter.wait == this) waiter.Resume();
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				done = true;
				return;
			}
			wait = routine.Current;
			frame = Runtime.frame;
			until = wait is WaitForSeconds s ? Time.time_now + s.seconds : 0;
			if (wait is IEnumerator nested) wait = owner.StartCoroutine(nested);
			if (wait is Coroutine c) c.waiter = this;
		}
	}
}
