// Stand-in for Unity's YieldInstruction (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
