/*
 * Drags a UI element with the pointer, lifting it three parents up while moving, then re-parents
 * it to parent_slot or parent_pantry and centres it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Draggable : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
	public Transform parent_pantry;
	public Transform parent_slot;
	public CharacterObject the_object;
	public bool b_used = false;
	float ratio;

	void Start(){
		parent_pantry = transform.parent;
		// Maps screen pixels to a 768-high reference; on a 1536-pixel screen ratio is 0.5, so
		// pointer y 1000 becomes 500.
		ratio = 768f / Screen.height;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		b_used = false;
		transform.SetParent(transform.parent.parent.parent);
		transform.localScale = new Vector3(1,1,1);
		GetComponent<CanvasGroup>().blocksRaycasts = false;
	}

	public void OnDrag(PointerEventData eventData)
	{
		transform.localPosition = new Vector3(Input.mousePosition.x * ratio, (Input.mousePosition.y) * ratio, 0f);
	}
	
	public void OnEndDrag(PointerEventData eventData)
	{
		returnOrigPosition ();
		GetComponent<CanvasGroup>().blocksRaycasts = true;
	}

	public void returnOrigPosition(){
		// b_used is cleared in OnBeginDrag, so the slot wins only if b_used is set true during the
		// drag.
		if(b_used){
			transform.SetParent(parent_slot);
		}else{
			transform.SetParent(parent_pantry);
		}
		transform.localScale = new Vector3(1,1,1);
		transform.localPosition = new Vector3(0,0,0);
	}
}
