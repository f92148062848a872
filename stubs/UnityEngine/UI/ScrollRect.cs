// Stand-in for Unity's ScrollRect (UnityEngine.UI), written for ChibiTown's scripts.
namespace UnityEngine.UI
{
	public class ScrollRect : Behaviour
	{
		public Vector2 velocity { get; set; }
	}
}
