/*
 * Holds a slot icon that starts hidden and is hidden again by emptySlot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DropZone : MonoBehaviour{
	public Image object_icon;



	void Start(){
		object_icon.enabled = false;
	}

	public void emptySlot(){
		object_icon.enabled = false;
	}

}
