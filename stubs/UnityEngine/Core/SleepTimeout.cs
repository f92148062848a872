// Stand-in for Unity's SleepTimeout (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
