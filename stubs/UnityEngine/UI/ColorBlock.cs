// Stand-in for Unity's ColorBlock (UnityEngine.UI), written for ChibiTown's scripts.
namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color disabledColor { get; set; }
	}
}
