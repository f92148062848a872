// Stand-in for Unity's WaitForSeconds (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
