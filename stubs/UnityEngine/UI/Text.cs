// Stand-in for Unity's Text (UnityEngine.UI), written for ChibiTown's scripts.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}
}
