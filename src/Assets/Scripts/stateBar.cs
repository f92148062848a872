/*
 * Shows a value as a row of slot images, filled up to the value and empty after it, using sprites
 * loaded from Resources in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class stateBar : MonoBehaviour {
	public Image[] slots = new Image[5];
	Sprite empty_sprite;
	Sprite filled_sprite;

	void Awake(){
		empty_sprite = Resources.Load<Sprite> ("icons/rect1");
		filled_sprite = Resources.Load<Sprite> ("icons/rect2");
	}

	public void setValue(int value){
		for(int i=0; i< slots.Length; i++){
			// For value 3 with five slots, slots 0 to 2 are filled and 3 to 4 empty; values above
			// the length fill all.
			if(i < value){
				slots[i].sprite = filled_sprite;
				slots[i].color = new Color32(188, 255, 0, 255);
			}else{
				slots[i].sprite = empty_sprite;
				slots[i].color = new Color32(231, 197, 139, 150);
			}
		}
	}
	
	public void setValue(int value, Color32 color1, Color32 color2){
		for(int i=0; i< slots.Length; i++){
			if(i < value){
				slots[i].sprite = filled_sprite;
				slots[i].color = color1;
			}else{
				slots[i].sprite = empty_sprite;
				slots[i].color = color2;
			}
		}
	}

	public void stickValue(int slot_id, Color32 color1){
		slots[slot_id].color = color1;
	}
}
