// Stand-in for Unity's Graphic (UnityEngine.UI), written for ChibiTown's scripts.
namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}
}
