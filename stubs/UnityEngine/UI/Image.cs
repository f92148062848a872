// Stand-in for Unity's Image (UnityEngine.UI), written for ChibiTown's scripts.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}
}
