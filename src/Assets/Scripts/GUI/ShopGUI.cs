/*
 * Runs a shop window with two grids of item tiles: goods for sale, filled from
 * ObjectsActivity.shop_objects, and the current buyer's shopping bag, filled from one of the
 * shopping_bag_objects lists. Start clones max_items tiles into each grid and caches each tile's
 * icon and count objects. showGUI picks the bag list from the buyer's name, and show redraws both
 * grids. A click on a shop tile moves one unit into the bag, and a click on a bag tile moves one
 * back; either way both grids are redrawn and the total in price is recomputed. buy charges that
 * total as coins, and hide clears the buyer and rechecks stock.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShopGUI : Gui {

	public GameObject itemscroll;
	public GameObject buyer;
	public GameObject shopping_bag_scroll;
	public TweenScaleAnimation scale_anim;
	public ShopController shop_controller;
	public GameObject buy_button;
	public GameObject close_button;
	public Text price;
	public Text shop_title;
	public Text buy_text;
	/// <summary>
	/// Sets the length of all four cache arrays and the number of tiles in each grid; list entries
	/// past this count get no tile.
	/// </summary>
	private static int max_items = 36;
	private static int items_per_row = 3;
	private static int sb_items_per_row = 3;
	private static int visible_rows = 3;
	private GameObject[] items_images = new GameObject[max_items];
	private GameObject[] items_quantity = new GameObject[max_items];
	private GameObject[] sb_items_images = new GameObject[max_items];
	private GameObject[] sb_items_quantity = new GameObject[max_items];
	/// <summary>
	/// Index into ObjectsActivity.shopping_bag_objects: 0 when the buyer is named Chefman, 1
	/// otherwise. showGUI sets it before show, because every redraw reads it.
	/// </summary>
	private int id_shopping_bag;

	void Awake () {
		// Looked up in Awake so it is already set when Start calls hide, which calls
		// checkItemStock.
		shop_controller = GameObject.Find ("/Scenario/Shop1").GetComponent<ShopController> ();
	}

	void Start () {

		for(int i=1; i<=max_items; i++){
			GameObject new_item = (GameObject)Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("item"));
			new_item.name = "item" + i;
			new_item.transform.parent = itemscroll.transform;
			// Tiles go in rows of items_per_row, 125 apart across and 150 down per row, from
			// (71,-74). For i=5: (4%3)*125 = 125, so x = 196; -4/3 truncates to -1, so y = -74-150
			// = -224.
			new_item.GetComponent<RectTransform>().localPosition = (new Vector2(71,-74) + new Vector2((((i-1)%items_per_row)*125),((-(i-1)/items_per_row)*150)));
			new_item.GetComponent<RectTransform>().localScale =  new Vector3(1,1,1);			
			// new_item is declared inside the loop, so each listener captures its own tile;
			// buttonClick gets the slot back from the tile's name.
			new_item.GetComponent<Button>().onClick.AddListener(() => { buttonClick(new_item.GetComponent<Button>()); });
			ColorBlock cb = new_item.GetComponent<Button>().colors;
			// Gives sold-out tiles a red tint, since loadObjects makes a tile non-interactable
			// when its quantity is 0.
			cb.disabledColor = new Color32(255,71,71,255);		
			new_item.GetComponent<Button>().colors = cb;

			// These path lookups rely on the clone just being named "item"+i under itemsScroll; if
			// the path does not match the hierarchy, the cached entry is null.
			items_images[i-1] = GameObject.Find("/Canvas/ShopGUI/shop/items/itemsScroll/item" + (i) + "/icon");
			items_quantity[i-1] = GameObject.Find("/Canvas/ShopGUI/shop/items/itemsScroll/item" + (i) + "/Number/number");
		}
	
		for(int i=1; i<=max_items; i++){
			GameObject new_item = (GameObject)Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("item"));
			new_item.name = "item" + i;
			new_item.transform.parent = shopping_bag_scroll.transform;
			new_item.GetComponent<RectTransform>().localPosition = (new Vector2(71,-74) + new Vector2((((i-1)%sb_items_per_row)*125),((-(i-1)/sb_items_per_row)*150)));
			new_item.GetComponent<RectTransform>().localScale =  new Vector3(1,1,1);
			// Bag tiles remove one unit instead of adding one.
			new_item.GetComponent<Button>().onClick.AddListener(() => { removeItem(new_item.GetComponent<Button>()); });

			sb_items_images[i-1] = GameObject.Find("/Canvas/ShopGUI/shopping_bag/items/itemsScroll/item" + (i) + "/icon");
			sb_items_quantity[i-1] = GameObject.Find("/Canvas/ShopGUI/shopping_bag/items/itemsScroll/item" + (i) + "/Number/number");
		}

		// The window starts hidden; this first hide also runs checkItemStock and plays the click
		// sound.
		hide ();
	}

	public void showGUI (GameObject _buyer) {
		// The stored preference is compared as the string "0".
		if(AppPlayerPrefs.getValue("tutorial5",AppPlayerPrefs.PARAM_TYPE.BOOL) == "0" && HelperActivity.getInstance().step == 4){
			HelperActivity.getInstance().nextMessage_tutorial5();
		}
		buyer = _buyer;
		if(buyer.name == "Chefman"){
			id_shopping_bag = 0;
		} else {
			id_shopping_bag = 1;
		}
		// show redraws the bag using id_shopping_bag, so it has to come after the assignment
		// above.
		show ();

		shop_title.text = Language.Get("shop","General").ToUpper();
		buy_text.text = Language.Get("buy","General").ToUpper();

		Analytics.GetInstance().SendScreen("Shop screen");
		// This runs after show, so in tutorial step 5 it hides the buy button even if
		// loadShoppingBag just showed it; later bag changes decide again in loadShoppingBag.
		if(AppPlayerPrefs.getValue("tutorial5",AppPlayerPrefs.PARAM_TYPE.BOOL) == "0" && HelperActivity.getInstance().step == 5){
			close_button.SetActive(false);
			buy_button.SetActive(false);
		}
	}

	public override void show () {
		scale_anim.enabled = true;
		base.show ();
		loadObjects ();
		loadShoppingBag ();
		// The buy button stays hidden until a shop tile is clicked.
		buy_button.SetActive(false);
	}

	public override void hide () {
		scale_anim.enabled = false;
		buyer = null;
		// Runs on every hide, including the one from Start.
		shop_controller.checkItemStock ();
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.click);

		base.hide ();
	}

	private void loadObjects () {
		//totals
		int j = 0;
		//carga de items disponibles en la tienda
		for(int i=0; i<items_images.Length ; i++) {
			// Entries fill tiles in list order, so j always equals i here; the loop stops at the
			// first index past the list, and the second loop clears the rest.
			if(i < ObjectsActivity.getInstance().shop_objects.Count) {
				CharacterObject item = ObjectsActivity.getInstance().shop_objects[i];
				if(item.quantity == 0 ){
					// A sold-out item stays visible with its count but can't be clicked.
					items_images[j].transform.parent.gameObject.GetComponent<Button>().interactable = false;
				} else {
					items_images[j].transform.parent.gameObject.GetComponent<Button>().interactable = true;
				}
				items_images[j].transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (115,130);
				items_images[j].SetActive(true);
				items_images[j].GetComponent<Image>().sprite = item.sprite;
				items_quantity[j].GetComponent<Text>().text = item.quantity.ToString();
				j++;
			} else {
				break;
			}
		}
		//los no asignados, se ponen inactivos
		for(int i=j; i<items_images.Length ; i++) {
			// An unused tile hides its icon, gets a faint blue frame, loses its Button and hides
			// its count.
			items_images[i].transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (115,130);
			items_images[i].SetActive(false);
			items_images[i].transform.parent.gameObject.GetComponent<Image>().color = new Color32(0,152,255,20);
			items_images[i].transform.parent.gameObject.GetComponent<Button>().enabled = false;
			items_quantity[i].transform.parent.gameObject.SetActive(false);
		}
	}

	public void buttonClick (Button button) {

		buy_button.SetActive(true);

		// The slot comes from the tile name, e.g. "item4" gives 3.
		int index = int.Parse(button.name.Replace("item",string.Empty))-1;
		// Maps the grid slot to a list index by matching the tile's sprite name through
		// getObjectID.
		index = ObjectsActivity.getInstance().getObjectID (ObjectsActivity.getInstance().shop_objects, items_images[index].GetComponent<Image>().sprite.name);
		CharacterObject item = ObjectsActivity.getInstance().shop_objects[index];

		// Nothing moves when stock is 0; the click sound still plays.
		if (ObjectsActivity.getInstance().shop_objects[index].quantity > 0) {
			int existIndex = ObjectsActivity.getInstance().getObjectID (ObjectsActivity.getInstance().shopping_bag_objects[id_shopping_bag], item.name); 
			// When getObjectID returns -1 the item is added to the bag with quantity 1; otherwise
			// the bag entry's quantity rises by one.
			if (existIndex == -1) {
				item.quantity = 1;
				ObjectsActivity.getInstance ().shopping_bag_objects [id_shopping_bag].Add(item);
			} else {
				ObjectsActivity.getInstance().changeObjectQuantity (ObjectsActivity.getInstance().shopping_bag_objects[id_shopping_bag], existIndex, 1);
			}
			// Takes one unit from shop stock.
			ObjectsActivity.getInstance().changeObjectQuantity (ObjectsActivity.getInstance().shop_objects, index, -1);

			// Both grids are redrawn; loadShoppingBag also rewrites the total in price.
			loadObjects();
			loadShoppingBag();
		}
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.click);
	}

	public void removeItem (Button button) {
		//busco
		int index = int.Parse(button.name.Replace("item",string.Empty))-1;
		// Same sprite-name lookup, but in the bag list.
		index = ObjectsActivity.getInstance().getObjectID (ObjectsActivity.getInstance().shopping_bag_objects[id_shopping_bag], sb_items_images[index].GetComponent<Image>().sprite.name);
		CharacterObject item = ObjectsActivity.getInstance().shopping_bag_objects[id_shopping_bag][index];

		//decremento
		int existIndex = ObjectsActivity.getInstance().getObjectID (ObjectsActivity.getInstance().shopping_bag_objects[id_shopping_bag], item.name); 
		// Moves one unit from the bag entry back into shop stock, found there by name.
		ObjectsActivity.getInstance().changeObjectQuantity (ObjectsActivity.getInstance().shopping_bag_objects[id_shopping_bag], existIndex, -1);
		ObjectsActivity.getInstance().changeObjectQuantity_by_name (ObjectsActivity.getInstance().shop_objects, item.name, 1);

		// The entry is removed at quantity 0, so its tile is no longer drawn.
		if(ObjectsActivity.getInstance ().shopping_bag_objects [id_shopping_bag][existIndex].quantity == 0){
			ObjectsActivity.getInstance().shopping_bag_objects[id_shopping_bag].Remove(ObjectsActivity.getInstance ().shopping_bag_objects [id_shopping_bag][existIndex]);
		}
		
		loadObjects ();
		loadShoppingBag ();

		// Reads the total that loadShoppingBag has just written; an empty bag gives "0".
		if(price.text == "0"){
			buy_button.SetActive(false);
		}

		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.click);
	}

	public void loadShoppingBag () {
		//totales
		int j = 0;
		int total = 0;
		//carga de items de la bolsa de compra
		for(int i=0; i<items_images.Length ; i++) {
			if(i < ObjectsActivity.getInstance().shopping_bag_objects[id_shopping_bag].Count) {
				CharacterObject item = ObjectsActivity.getInstance().shopping_bag_objects[id_shopping_bag][i];
				// Each entry adds price × quantity, e.g. price 5 × 2 units adds 10.
				total += item.price*item.quantity;
				sb_items_images[j].transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (115,130);
				sb_items_images[j].SetActive(true);
				// Restores the template frame colour, since unused tiles were tinted blue.
				sb_items_images[j].transform.parent.gameObject.GetComponent<Image>().color = TemplatesActivity.getInstance().getTemplateGObyName("item").GetComponent<Image>().color;
				sb_items_images[j].transform.parent.gameObject.GetComponent<Button>().enabled = true;
				sb_items_images[j].GetComponent<Image>().sprite = item.sprite;
				// The tile pulses only when its count text changes, e.g. 1 to 2, not on every
				// redraw.
				if(sb_items_quantity[j].GetComponent<Text> ().text != item.quantity.ToString()){
					sb_items_quantity[j].GetComponent<Text>().text = item.quantity.ToString();
					sb_items_images[j].GetComponent<TweenScaleAnimation>().iniAnim();
				}
				sb_items_quantity[j].transform.parent.gameObject.SetActive(true);
				// An entry with quantity 0 does not advance j, so the next entry overwrites that
				// tile or the second loop clears it.
				if(item.quantity > 0 ){
					j++;
				}
			} else {
				break;
			}
		}
		//los no asignados, se ponen inactivos
		for(int i=j; i<items_images.Length ; i++) {
			sb_items_images[i].transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (115,130);
			sb_items_images[i].SetActive(false);
			sb_items_images[i].transform.parent.gameObject.GetComponent<Image>().color = new Color32(0,152,255,20);
			sb_items_images[i].transform.parent.gameObject.GetComponent<Button>().enabled = false;
			sb_items_quantity[i].transform.parent.gameObject.SetActive(false);
		}
		//almaceno total
		price.text = total.ToString();
		//tutorial
		if(AppPlayerPrefs.getValue("tutorial5",AppPlayerPrefs.PARAM_TYPE.BOOL) == "0" && HelperActivity.getInstance().step == 5){
			// In tutorial step 5 the buy button shows only when the total is exactly "10".
			if(price.text == "10"){
				buy_button.SetActive(true);
			} else {
				buy_button.SetActive(false);
			}
		}
	}

	public void buy() {
		if (price.text != "0") {
			// The buyer must have both a ChefController and an AgentController.
			buyer.GetComponent<ChefController>().showShoppingBag();
			EventsActivity.getInstance().Main_GUI.decreaseStat("coins", int.Parse(price.text));
			buyer.GetComponent<AgentController>().ChangeSelectedObject(ObjectsActivity.getInstance().shopping_bag);
			SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.positive_action);
		}
		// The window closes even when there was nothing to buy.
		hide ();
	}
}
