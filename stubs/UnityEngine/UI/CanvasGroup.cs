// Stand-in for Unity's CanvasGroup (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public sealed class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1;
		public bool blocksRaycasts { get; set; } = true;
	}
}
