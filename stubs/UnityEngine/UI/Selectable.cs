// Stand-in for Unity's Selectable (UnityEngine.UI), written for ChibiTown's scripts.
namespace UnityEngine.UI
{
	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
		// The Image on the same object, which Unity's editor makes a new Selectable's target graphic.
		public Image image { get { return GetComponent<Image>(); } }
		public ColorBlock colors { get; set; } = new ColorBlock { disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) };
	}
}
