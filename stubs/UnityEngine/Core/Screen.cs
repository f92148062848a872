// Stand-in for Unity's Screen (UnityEngine), written for ChibiTown's scripts: a 1280 x 720 screen.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}
}
