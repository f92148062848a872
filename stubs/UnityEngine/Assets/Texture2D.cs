// Stand-in for Unity's Texture2D (UnityEngine), written for ChibiTown's scripts: a blank picture with a name.
namespace UnityEngine
{
	public sealed class Texture2D : Object
	{
		/// <summary>
		/// No public constructor, unlike Unity's Texture2D(width, height).
		/// </summary>
		Texture2D() { }
	}
}
