/*
 * Shows the selected character's carried objects as a grid of up to 36 buttons and lets the player
 * pick one to hold. Start builds the slots once and caches each slot's icon and count children.
 * show loads the character portrait and calls loadObjects, which packs objects with a positive
 * quantity into the first slots. Because packing shifts positions, buttonClick finds the clicked
 * object in the character's list by the icon's sprite name, then selects or clears it through the
 * character and CharacterGUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryGUI : Gui 
{
	public AgentController selected_character;
	// items
	static int max_items = 36;
	static int items_per_row = 4;
	/// <summary>
	/// Cached icon and count children per slot, indexed by slot number minus one; filled in Start
	/// and read by loadObjects and buttonClick.
	/// </summary>
	GameObject[] items_images = new GameObject[max_items];
	GameObject[] items_quantity = new GameObject[max_items];
	public GameObject character_detail;
	public GameObject itemscroll;
	static int visible_rows = 3;
	public CharacterGUI character_GUI;

	void Start()
	{
		for(int i=1; i<=max_items; i++)
		{
			GameObject new_item= Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("item"));
			new_item.name = "item"+i;
			new_item.transform.parent = itemscroll.transform;
			// Lays slots out four per row, 125 apart across and 150 apart down; for i=6, (5%4)*125
			// is 125 and -(5)/4 is -1, giving (196,-224).
			new_item.GetComponent<RectTransform>().localPosition = new Vector2(71,-74) + new Vector2((((i-1) % items_per_row) * 125), (-(i-1)/ items_per_row) * 150 );
			new_item.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			
			// new_item is declared inside the loop, so each listener captures its own slot.
			new_item.GetComponent<Button>().onClick.AddListener(() =>{buttonClick(new_item.GetComponent<Button>());});
			// GameObject.Find sees only active objects, so these lookups run before hide() below;
			// the path must match where itemscroll sits in the scene and the name set above.
			items_images[i-1] = GameObject.Find("/Canvas/InventoryGUI/inventory/items/itemsScroll/item"+i+"/icon");
			items_quantity[i-1] = GameObject.Find("/Canvas/InventoryGUI/inventory/items/itemsScroll/item"+i+"/Number/number");
		}
		hide();
	}



	public override void show()
	{
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.click, 0, false);
		
		character_detail.GetComponent<Image>().sprite = Resources.Load<Sprite>("characters/"+selected_character.gameObject.name);
		base.show();
		loadObjects();
		if(AppPlayerPrefs.getValue("tutorial2",AppPlayerPrefs.PARAM_TYPE.BOOL)=="0")
			if(HelperActivity.getInstance().step==4)
				HelperActivity.getInstance().nextMessage_tutorial2();
			
	}

	public override void hide()
	{
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.click, 0, false);
		base.hide();
	}
	
	
	/// <summary>
	/// i walks the character's list and j counts filled slots; zero-quantity objects are skipped,
	/// so for A(2), B(0), C(1) slot 0 shows A and slot 1 shows C. The loop stops at the list's end
	/// or after 36 entries.
	/// </summary>
	void loadObjects()
	{
		int i=0;
		int j=0;
		for(i=0; i<items_images.Length; i++)
		{
			if(i<ObjectsActivity.getInstance().characters_objects[selected_character.getName()].Count)
			{
				CharacterObject co = ObjectsActivity.getInstance().characters_objects[selected_character.getName()][i];
				if(co.quantity>0)
				{	
					items_images[j].transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(115,130);
					items_images[j].SetActive(true);
					items_images[j].transform.parent.gameObject.GetComponent<Button>().enabled = true;
					// The held object gets a blue tint and a slightly larger frame.
					if(co.Equals(selected_character.selected_object))
					{
						items_images[j].transform.parent.gameObject.GetComponent<Image>().color = new Color32(160, 203, 253, 255);
						items_images[j].transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(120,140);
					}
					else
					{
						items_images[j].transform.parent.gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
					}
					items_images[j].GetComponent<Image>().sprite = co.sprite;
					items_quantity[j].GetComponent<Text>().text = co.quantity+"";
					items_quantity[j].transform.parent.gameObject.SetActive(true);
					j++;
				}
			}
			else
			{
				break;
			}
		}
		// Every remaining slot is shrunk back, greyed, hidden and made unclickable, which clears
		// what an earlier opening left there.
		for(int k=j; k<items_images.Length; k++)
		{
			
			items_images[k].transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(115,130);
			items_images[k].SetActive(false);
			items_images[k].transform.parent.gameObject.GetComponent<Image>().color = new Color32(0, 152, 255, 20);
			items_images[k].transform.parent.gameObject.GetComponent<Button>().enabled = false;
			items_quantity[k].transform.parent.gameObject.SetActive(false);
		}
	}
	
	
	public void buttonClick(Button button)
	{
		// Slot names are item1 to item36, so "item7" yields 6.
		int obj_index = int.Parse(button.name.Replace("item",string.Empty))-1;
		
		// Slots are packed, so the slot index is not the list index; the icon's sprite name is
		// looked up in the character's list to get it.
		obj_index = ObjectsActivity.getInstance().getObjectID( ObjectsActivity.getInstance().characters_objects[selected_character.getName()], items_images[obj_index].GetComponent<Image>().sprite.name );
		
		// Clicking the held object again puts it away by switching to empty hands.
		if(ObjectsActivity.getInstance().characters_objects[selected_character.getName()][obj_index].Equals(selected_character.selected_object))
		{
			selected_character.ChangeSelectedObject(ObjectsActivity.getInstance().empty_hands);
		}
		else
		{
			character_GUI.changeObjectSprite(ObjectsActivity.getInstance().characters_objects[selected_character.getName()][obj_index].name, ObjectsActivity.getInstance().characters_objects[selected_character.getName()][obj_index].quantity);
			selected_character.ChangeSelectedObject(ObjectsActivity.getInstance().characters_objects[selected_character.getName()][obj_index]);
		}

		// Tutorial step 5 moves on only when the screwdriver ends up held.
		if(AppPlayerPrefs.getValue("tutorial2",AppPlayerPrefs.PARAM_TYPE.BOOL)=="0")
			if(HelperActivity.getInstance().step==5)
				if(selected_character.selected_object.name=="screwdriver")
					HelperActivity.getInstance().nextMessage_tutorial2();
		hide();
	}

	/// <summary>
	/// Takes the held object's remaining quantity: at zero the character switches to empty hands,
	/// otherwise CharacterGUI shows the new count.
	/// </summary>
	public void updateCharacterGUI(int quantity)
	{
		if(quantity==0)
			selected_character.ChangeSelectedObject(ObjectsActivity.getInstance().empty_hands);
		else
			character_GUI.changeObjectSprite(selected_character.selected_object.name,quantity);
	}
}
