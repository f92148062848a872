// Stand-in for Unity's Time (UnityEngine), written for ChibiTown's scripts: a virtual clock of 30 frames a second.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Time
	{
		internal const int FPS = 30;
		internal static double time_now { get { return Runtime.frame / (double)FPS; } }

		public static float time { get { return (float)time_now; } }
		public static float realtimeSinceStartup { get { return (float)time_now; } }
		public static float deltaTime { get { return 1f / FPS; } }
		public static float smoothDeltaTime { get { return 1f / FPS; } }
	}
}
