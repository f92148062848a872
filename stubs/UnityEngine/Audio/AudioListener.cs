// Stand-in for Unity's AudioListener (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}
}
