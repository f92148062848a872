// Stand-in for Unity's Button (UnityEngine.UI), written for ChibiTown's scripts.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		public UnityEvent onClick { get; set; } = new UnityEvent();
	}
}
