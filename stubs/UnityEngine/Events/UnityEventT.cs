// Stand-in for Unity's UnityEvent<T0> (UnityEngine.Events), written for ChibiTown's scripts.
namespace UnityEngine.Events
{
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
		}
	}
}
