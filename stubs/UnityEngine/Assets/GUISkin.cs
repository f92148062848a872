// Stand-in for Unity's GUISkin (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public sealed class GUISkin : Object
	{
	}
}
