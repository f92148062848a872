// Stand-in for Unity's TouchPhase (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
