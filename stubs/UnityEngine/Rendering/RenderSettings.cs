// Stand-in for Unity's RenderSettings (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}
}
