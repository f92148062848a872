// Stand-in for Unity's WaitForEndOfFrame (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
