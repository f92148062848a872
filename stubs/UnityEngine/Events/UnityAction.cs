// Stand-in for Unity's UnityAction delegates (UnityEngine.Events), written for ChibiTown's scripts.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
}
