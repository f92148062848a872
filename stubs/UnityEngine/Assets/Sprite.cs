// Stand-in for Unity's Sprite (UnityEngine), written for ChibiTown's scripts: a blank picture with a name.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		Sprite() { }
	}
}
