// Stand-in for Unity's AudioClip (UnityEngine), written for ChibiTown's scripts: silent, one second long.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		AudioClip() { }

		public float length { get { return 1; } }
	}
}
