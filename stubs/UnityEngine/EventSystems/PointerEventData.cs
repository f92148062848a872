// Stand-in for Unity's PointerEventData (UnityEngine.EventSystems), written for ChibiTown's scripts.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}
}
