// Stand-in for Unity's Canvas (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
	}
}
