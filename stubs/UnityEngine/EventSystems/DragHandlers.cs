// Stand-in for Unity's drag handler interfaces (UnityEngine.EventSystems), written for ChibiTown's scripts.
namespace UnityEngine.EventSystems
{
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
