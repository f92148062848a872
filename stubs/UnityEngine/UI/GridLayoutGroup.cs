// Stand-in for Unity's GridLayoutGroup (UnityEngine.UI), written for ChibiTown's scripts.
namespace UnityEngine.UI
{
	public class GridLayoutGroup : Behaviour
	{
		public Vector2 cellSize { get; set; } = new Vector2(100, 100);
		public Vector2 spacing { get; set; }
	}
}
