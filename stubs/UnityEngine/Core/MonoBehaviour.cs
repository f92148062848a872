// Stand-in for Unity's MonoBehaviour (UnityEngine), written for ChibiTown's scripts.
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[System.NonSerialized] internal bool awoken, started;

		// Awake when the object is first active, then OnEnable / OnDisable as it turns on and off.
		internal override void Sync()
		{
			if (!awoken && !destroyed && go.activeInHierarchy)
			{
				awoken = true;
				Runtime.Send(this, "Awake");
			}
			if (Wanted && !on)
			{
				on = true;
				Runtime.Send(this, "OnEnable");
			}
			else if (!Wanted && on)
			{
				on = false;
				Runtime.Send(this, "OnDisable");
			}
			if (destroyed || !go.activeInHierarchy) StopAllCoroutines();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Runtime.coroutines.Add(c);
			c.Resume();
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			routine.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Runtime.coroutines)
				if (ReferenceEquals(c.owner, this)) c.done = true;
		}
	}
}
