/*
 * Drives the restaurant cooking screen. Start builds two twelve-cell grids from the UI/item
 * prefab, one for the chef's menu dishes and one for pantry ingredients, and fills the recipe
 * table. showGUI unloads the chosen chef's shopping bag into the pantry and opens the screen, and
 * show refreshes both grids from ObjectsActivity each time it opens. Clicking pantry cells fills
 * up to four DropZone slots. Cook turns the filled slots into a trial recipe and compares it with
 * each known recipe; on a match it spends the ingredients, flies the result icon to its menu cell
 * and raises that dish's count, while clicking a menu cell previews its recipe for two seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class RestaurantGUI : Gui {

	public GameObject menu_GUI, pantry_GUI;
	public GameObject result_image;
	public GameObject cook_button, close_button;
	public GameObject recipe_panel;
	public GameObject ingredient1, ingredient2, ingredient3, ingredient4;
	public Image ingredient1_icon, ingredient2_icon, ingredient3_icon, ingredient4_icon, result_icon;

	/// <summary>
	/// World position of result_image, captured in Start and used to reset the image before each
	/// flight.
	/// </summary>
	private Vector3 result_ini_pos;

	public GameObject character1, character2;
	public GameObject shopping_bag;

	/// <summary>
	/// Cell count of each grid. All four lookup arrays are sized from it, so the menu and pantry
	/// lists in ObjectsActivity must not hold more entries than this.
	/// </summary>
	static int max_items = 12;
	/// <summary>
	/// Menu grid lookups by cell index: the icon child and the quantity text child of each
	/// instantiated cell.
	/// </summary>
	private GameObject[] m_items_images = new GameObject[max_items];
	private GameObject[] m_items_quantity = new GameObject[max_items];

	/// <summary>
	/// Pantry grid lookups, filled the same way. Cell i shows pantry_objects[i], so the pantry
	/// object IDs used by Cook and addObjectForCook double as cell indexes.
	/// </summary>
	private GameObject[] p_items_images = new GameObject[max_items];
	private GameObject[] p_items_quantity = new GameObject[max_items];

	public Text cook_text;
	public Vector3 scale_vector;

	private List<Recipe> recipes_list = new List<Recipe>();

	/// <summary>
	/// The four cooking slots. An enabled object_icon marks a slot as filled, and its sprite name
	/// is taken as the ingredient name.
	/// </summary>
	public DropZone[] slots= new DropZone[4];

    LeanTweenType tween_anim   = LeanTweenType.easeInOutCubic;
	/// <summary>
	/// Menu icon that the current result flight ends on; set by iniAnim and read by DestroyMe.
	/// </summary>
	GameObject dest_end;
	/// <summary>
	/// Running auto-hide timer for the recipe panel, kept so that a new click can cancel it.
	/// </summary>
	Coroutine hide_recipe;

	// Use this for initialization
	void Start () {

		//Menu objects
		for(int i=1; i<=max_items; i++){
			GameObject item = (GameObject) Object.Instantiate(Resources.Load("UI/item") as GameObject);
			item.name = "item" + (i);
			item.transform.SetParent(menu_GUI.transform);
			item.GetComponent<RectTransform>().localScale = new Vector3 (1.5f,1.5f,1.5f);
			// Two-column layout: cell i goes to (126 + ((i-1)%2)*188, -128 - ((i-1)/2)*223), so
			// i=3 lands at (126,-351) and i=4 at (314,-351).
			item.GetComponent<RectTransform>().anchoredPosition3D = (new Vector3(126,-128,0) + new Vector3(((i-1)%2)*188,-(((i-1)/2)*223),0));
			
			// The icon's parent is the cell's Button, which the menu listeners below attach to.
			m_items_images[i-1] = item.transform.FindChildByName("icon").gameObject;
			m_items_quantity[i-1] = item.transform.FindChildByName("Number").FindChildByName("number").gameObject;
			
			// The prefab's star badge is removed, leaving only the quantity number. The listeners
			// that follow map menu cells 0 to 10 onto recipes_list indexes (cell 0 shows recipe 8,
			// cell 9 shows recipe 0), so they depend on the order iniRecipes adds recipes. Cell 11
			// gets no listener.
			Object.Destroy(item.transform.FindChildByName("Number").FindChildByName("star").gameObject);
		}

		//Listener Menu
		m_items_images[0].transform.parent.gameObject.GetComponent<Button>().onClick.AddListener(
			() => {showRecipe(8);}
		);
		
		//Listener Menu
		m_items_images[1].transform.parent.gameObject.GetComponent<Button>().onClick.AddListener(
			() => {showRecipe(9);}
		);

		//Listener Menu
		m_items_images[2].transform.parent.gameObject.GetComponent<Button>().onClick.AddListener(
			() => {showRecipe(7);}
		);

		//Listener Menu
		m_items_images[3].transform.parent.gameObject.GetComponent<Button>().onClick.AddListener(
			() => {showRecipe(6);}
		);

		//Listener Menu
		m_items_images[4].transform.parent.gameObject.GetComponent<Button>().onClick.AddListener(
			() => {showRecipe(10);}
		);

		//Listener Menu
		m_items_images[5].transform.parent.gameObject.GetComponent<Button>().onClick.AddListener(
			() => {showRecipe(4);}
		);
		
		//Listener Menu
		m_items_images[6].transform.parent.gameObject.GetComponent<Button>().onClick.AddListener(
			() => {showRecipe(2);}
		);

		//Listener Menu
		m_items_images[7].transform.parent.gameObject.GetComponent<Button>().onClick.AddListener(
			() => {showRecipe(3);}
		);

		//Listener Menu
		m_items_images[8].transform.parent.gameObject.GetComponent<Button>().onClick.AddListener(
			() => {showRecipe(5);}
		);

		//Listener Menu
		m_items_images[9].transform.parent.gameObject.GetComponent<Button>().onClick.AddListener(
			() => {showRecipe(0);}
		);

		//Listener Menu
		m_items_images[10].transform.parent.gameObject.GetComponent<Button>().onClick.AddListener(
			() => {showRecipe(1);}
		);



		//Pantry objects
		for(int i=1; i<=max_items; i++){
			GameObject new_item = (GameObject) Object.Instantiate(Resources.Load("UI/item") as GameObject);
			new_item.name = "item" + i;
			new_item.transform.parent = pantry_GUI.transform;
			new_item.GetComponent<RectTransform>().localScale = new Vector3 (1.5f,1.5f,1.5f);

			new_item.GetComponent<RectTransform>().anchoredPosition3D = (new Vector3(126,-128,0) + new Vector3(((i-1)%2)*188,-(((i-1)/2)*223),0));

			// new_item is declared inside the loop body, so each lambda captures its own cell's
			// Button; addObjectForCook then reads the index from the name set above.
			new_item.GetComponent<Button>().onClick.AddListener(
				() => { addObjectForCook(new_item.GetComponent<Button>()); }
				);

			p_items_images[i-1] = new_item.transform.FindChildByName("icon").gameObject;
			p_items_quantity[i-1] = new_item.transform.FindChildByName("Number").FindChildByName("number").gameObject;

			Object.Destroy(new_item.transform.FindChildByName("Number").FindChildByName("star").gameObject);
		}

		// Recipes are added after the listeners are wired. This works because the listeners only
		// index recipes_list when they are clicked.
		iniRecipes();

		result_ini_pos = result_image.GetComponent<RectTransform>().position;

		// Calls the base hide directly, so the startup hide skips the click sound that the
		// override adds.
		base.hide();
	}
	
	public override void hide(){
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.click, 0.0f, false, 1.0f);

		base.hide();
	}

	/// <summary>
	/// Opening path for a chef. It empties that chef's bag into the pantry, with one flying icon
	/// per matched item, then shows the screen for that chef only.
	/// </summary>
	public void showGUI(GameObject agent){

		agent.GetComponent<ChefController>().hideShoppingBag();

		// Bag lists are indexed by agent: Chefwoman uses list 1, and any other agent uses list 0.
		int id_agent = 1; 
		if(agent.name=="Chefwoman"){
			id_agent = 2; 
		}

		for(int i=0; i < ObjectsActivity.getInstance().shopping_bag_objects[id_agent-1].Count; i++)
		{
			for(int j=0; j < ObjectsActivity.getInstance().pantry_objects.Count; j++)
			{
				// Items are matched to pantry cells by name, so a bag item with no pantry entry
				// gets no flying icon. The icon for pantry entry j flies to pantry cell j.
				if(ObjectsActivity.getInstance().shopping_bag_objects[id_agent-1][i].name == ObjectsActivity.getInstance().pantry_objects[j].name)
				{
					GameObject new_object = Object.Instantiate( TemplatesActivity.getInstance().getTemplateGObyName("bought_item") );
					
					new_object.transform.parent = shopping_bag.transform;
					new_object.transform.localPosition = new Vector3(0,0,0);
					new_object.transform.localScale = new Vector3(1,1,1);

					new_object.GetComponent<Image>().sprite = ObjectsActivity.getInstance().pantry_objects[j].sprite;

					new_object.GetComponent<TweenPositionAnimation>().dest = p_items_images[j].transform;
					new_object.GetComponent<TweenPositionAnimation>().iniAnim(new_object.transform.position, true);
				}
			}
		}

		// The bag pops with a scale animation only when it held something.
		if(ObjectsActivity.getInstance().shopping_bag_objects[id_agent-1].Count > 0){
			shopping_bag.transform.localScale = new Vector3 (1,1,1);
			shopping_bag.GetComponent<TweenScaleAnimation>().iniAnim();
		}

		// Runs before show, so loadMenuAndPantry reads quantities that already include the bag
		// contents.
		ObjectsActivity.getInstance().addShoppingBagObjectsToPantry(id_agent);

		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.bag, 0.0f, false, 0.3f);

		show();

		cook_text.text = Language.Get("cook", "General").ToUpper() + "!";

		// Only the chef who opened the screen stays visible: Chefman hides character2, and any
		// other agent hides character1.
		if(agent.name=="Chefman"){
			character2.SetActive(false);
		}else{
			character1.SetActive(false);
		}

		// Swaps the agent's held object for empty hands.
		agent.GetComponent<AgentController>().ChangeSelectedObject(ObjectsActivity.getInstance().empty_hands);

		// Cook stays hidden until an ingredient is picked.
		cook_button.SetActive(false);

		// At tutorial five step 6, the helper advances and the close button is hidden.
		if(AppPlayerPrefs.getValue("tutorial5", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0" && HelperActivity.getInstance().step == 6)
		{
			HelperActivity.getInstance().nextMessage_tutorial5();
			close_button.SetActive(false);
		}
	}
	
	/// <summary>
	/// Refreshes both grids every time the screen opens, and clears the result image and recipe
	/// preview left from a previous visit.
	/// </summary>
	public override void show(){
		base.show();

		loadMenuAndPantry();

		result_image.SetActive(false);
		recipe_panel.SetActive(false);
	}

	/// <summary>
	/// Pops the recipe panel from 0.4 to 0.7 scale, shows the icons of recipes_list[id_recipe] and
	/// restarts the two-second auto-hide.
	/// </summary>
	public void showRecipe(int id_recipe)
	{
		recipe_panel.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		LeanTween.scale(recipe_panel, new Vector3(0.7f, 0.7f, 0.7f), 0.5f).setEase( LeanTweenType.easeSpring );

		Recipe recipe = recipes_list[id_recipe];

		recipe_panel.SetActive(true);

		// Places 2 to 4 start hidden and are shown only for as many ingredients as the recipe
		// lists. Place 1 and the result are always filled, so a recipe needs at least one
		// ingredient.
		ingredient2.SetActive(false);
		ingredient3.SetActive(false);
		ingredient4.SetActive(false); 

		// Sprites load from Resources/objects by ingredient name, so recipe names must equal
		// sprite asset names.
		ingredient1_icon.sprite 	 = Resources.Load<Sprite>("objects/" + recipe.ingredients[0]);
		result_icon.sprite 			 = Resources.Load<Sprite>("objects/" + recipe.result);

		if(recipe.ingredients.Count > 1)
		{
			ingredient2.SetActive(true);
			ingredient2_icon.sprite = Resources.Load<Sprite>("objects/" + recipe.ingredients[1]);		
		}
		if(recipe.ingredients.Count > 2)
		{
			ingredient3.SetActive(true);
			ingredient3_icon.sprite = Resources.Load<Sprite>("objects/" + recipe.ingredients[2]);		
		}
		if(recipe.ingredients.Count > 3)
		{
			ingredient4.SetActive(true);
			ingredient4_icon.sprite = Resources.Load<Sprite>("objects/" + recipe.ingredients[3]);		
		}

		// Stopping the previous timer makes the panel hide two seconds after the latest click, not
		// the first.
		if (hide_recipe != null)
			StopCoroutine(hide_recipe);
		hide_recipe = StartCoroutine( hideRecipe() );
	}

	IEnumerator hideRecipe()
	{
		yield return new WaitForSeconds(2);
		recipe_panel.SetActive(false);
	}

	/// <summary>
	/// Cell i shows entry i of the Chef menu list or of the pantry list. Cells past the end of a
	/// list are hidden behind a faint blue tint (alpha 20 of 255).
	/// </summary>
	void loadMenuAndPantry()
	{
		// MENU OBJECTS

		for(int i=0; i<ObjectsActivity.getInstance().characters_objects["Chef"].Count; i++)
		{
			m_items_images[i].GetComponent<Image>().sprite = ObjectsActivity.getInstance().characters_objects["Chef"][i].sprite;
			m_items_quantity[i].GetComponent<Text>().text = ObjectsActivity.getInstance().characters_objects["Chef"][i].quantity.ToString();
		}

		for(int i=ObjectsActivity.getInstance().characters_objects["Chef"].Count; i<max_items; i++)
		{
			m_items_images[i].SetActive(false);
			m_items_images[i].transform.parent.gameObject.GetComponent<Image>().color = new Color32(0, 152, 255, 20);
			m_items_quantity[i].transform.parent.gameObject.SetActive(false);
		}



		// PANTRY OBJECTS
		for(int i=0; i<ObjectsActivity.getInstance().pantry_objects.Count; i++)
		{
			p_items_images[i].GetComponent<Image>().sprite = ObjectsActivity.getInstance().pantry_objects[i].sprite;
			p_items_quantity[i].GetComponent<Text>().text = ObjectsActivity.getInstance().pantry_objects[i].quantity.ToString();

			// A pantry cell is clickable only while its quantity is above zero.
			if(ObjectsActivity.getInstance().pantry_objects[i].quantity > 0)
				p_items_images[i].transform.parent.gameObject.GetComponent<Button>().interactable = true;
			else
				p_items_images[i].transform.parent.gameObject.GetComponent<Button>().interactable = false;
		}

		for(int i=ObjectsActivity.getInstance().pantry_objects.Count; i<max_items; i++)
		{
			p_items_images[i].SetActive(false);
			p_items_images[i].transform.parent.gameObject.GetComponent<Image>().color = new Color32(0, 152, 255, 20);
			p_items_quantity[i].transform.parent.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Builds the fixed recipe table. List position is the recipe id used by the menu listeners in
	/// Start (index 8 is burguer), so inserting or reordering entries changes what each menu cell
	/// previews. Unused ingredient places are passed as empty strings.
	/// </summary>
	void iniRecipes()
	{
		Recipe recipe = new Recipe("juice");
		recipe.createRecipe("orange", string.Empty, string.Empty, string.Empty);
		recipes_list.Add(recipe);

		recipe = new Recipe("coffee");
		recipe.createRecipe("coffee_seeds", string.Empty, string.Empty, string.Empty);
		recipes_list.Add(recipe);

		recipe = new Recipe("smoothie");
		recipe.createRecipe("strawberry", "milk", string.Empty, string.Empty);
		recipes_list.Add(recipe);
		
		recipe = new Recipe("donut");
		recipe.createRecipe("bread", "milk", string.Empty, string.Empty);
		recipes_list.Add(recipe);
		
		recipe = new Recipe("icecream");
		recipe.createRecipe("bread", "strawberry", "milk", string.Empty);
		recipes_list.Add(recipe);
		
		recipe = new Recipe("cake");
		recipe.createRecipe("bread", "milk", "apple", string.Empty);
		recipes_list.Add(recipe);
		
		recipe = new Recipe("hotdog");
		recipe.createRecipe("bread", "onion", "pork", string.Empty);
		recipes_list.Add(recipe);
		
		recipe = new Recipe("taco");
		recipe.createRecipe("tomato", "bread", "chicken", "onion");
		recipes_list.Add(recipe);
		
		recipe = new Recipe("burguer");
		recipe.createRecipe("tomato", "cheese", "bread", "pork");
		recipes_list.Add(recipe);
		
		recipe = new Recipe("pizza");
		recipe.createRecipe("bread", "onion", "tomato", "cheese");
		recipes_list.Add(recipe);

		recipe = new Recipe("sandwitch");
		recipe.createRecipe("chicken", "bread", "tomato", "cheese");
		recipes_list.Add(recipe);
	}

	/// <summary>
	/// Pantry cell click. A cell named item5 gives index 4, which is then replaced by the pantry ID
	/// found from that cell's sprite name. If the item is in stock, its sprite goes into the first
	/// empty slot and its cell is disabled so it cannot be added twice.
	/// </summary>
	public void addObjectForCook(Button button)
	{
		int id = int.Parse(button.name.Replace("item", string.Empty)) - 1;
		id = ObjectsActivity.getInstance().getObjectID(ObjectsActivity.getInstance().pantry_objects, p_items_images[id].GetComponent<Image>().sprite.name);

		if(ObjectsActivity.getInstance().pantry_objects[id].quantity > 0)
		{
			// Slots fill in order 0 to 3; when all four are filled, the click places nothing.
			if(!slots[0].object_icon.enabled) 
			{
				slots[0].object_icon.sprite = p_items_images[id].GetComponent<Image>().sprite;
				slots[0].object_icon.enabled = true;
				p_items_images[id].transform.parent.gameObject.GetComponent<Button>().interactable = false;
			}
			else if(!slots[1].object_icon.enabled) 
			{
				slots[1].object_icon.sprite = p_items_images[id].GetComponent<Image>().sprite;
				slots[1].object_icon.enabled = true;
				p_items_images[id].transform.parent.gameObject.GetComponent<Button>().interactable = false;
			}
			else if(!slots[2].object_icon.enabled) 
			{
				slots[2].object_icon.sprite = p_items_images[id].GetComponent<Image>().sprite;
				slots[2].object_icon.enabled = true;
				p_items_images[id].transform.parent.gameObject.GetComponent<Button>().interactable = false;
			}
			else if(!slots[3].object_icon.enabled) 
			{
				slots[3].object_icon.sprite = p_items_images[id].GetComponent<Image>().sprite;
				slots[3].object_icon.enabled = true;
				p_items_images[id].transform.parent.gameObject.GetComponent<Button>().interactable = false;
			}
		}

		// Cook is shown and the click sound plays on every call, even when nothing was placed.
		cook_button.SetActive(true);
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.click, 0.0f, false, 1.0f);
	}

	/// <summary>
	/// True when no slot shows an icon, meaning nothing is queued for cooking.
	/// </summary>
	private bool checkSlotEmpties()
	{
		for(int i=0; i<slots.Length; i++)
		{
			if(slots[i].object_icon.enabled) return false;
		}

		return true;
	}

	/// <summary>
	/// Slot click. The button sits inside a DropZone whose icon sprite name identifies the pantry
	/// item to give back. That pantry cell becomes clickable again and the slot is cleared, and
	/// Cook hides once every slot is empty.
	/// </summary>
	public void removeObjectForCook(Button button)
	{
		// get slot
		int id = ObjectsActivity.getInstance().getObjectID(ObjectsActivity.getInstance().pantry_objects, button.transform.parent.gameObject.GetComponent<DropZone>().object_icon.sprite.name);

		p_items_images[id].transform.parent.gameObject.GetComponent<Button>().interactable = true;

		button.transform.parent.gameObject.GetComponent<DropZone>().object_icon.enabled = false;

		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.click, 0.0f, false, 1.0f);

		if(checkSlotEmpties()){
			cook_button.SetActive(false);
		}
	}
	
	/// <summary>
	/// Reads the four slots into a trial recipe, clears the slots, then tries each known recipe in
	/// table order, with validateRecipe deciding the match.
	/// </summary>
	public void Cook()
	{
		cook_button.SetActive(false);

		Recipe recipe = new Recipe("experiment");

		string [] new_ingredients = new string[4];
		// Empty slots become empty strings so positions stay aligned: slots holding bread, milk
		// and two empties give bread, milk, "", "".
		for(int i=0; i<new_ingredients.Length; i++)
		{
			if(slots[i].object_icon.enabled)
				new_ingredients[i] = slots[i].object_icon.sprite.name;
			else
				new_ingredients[i] = string.Empty;
		}

		Debug.Log(string.Join(", ", new_ingredients));

		recipe.createRecipe(new_ingredients[0], new_ingredients[1], new_ingredients[2], new_ingredients[3]);

		// Slots are cleared before matching, so they end up empty on success and on failure alike.
		slots[0].emptySlot();
		slots[1].emptySlot();
		slots[2].emptySlot();
		slots[3].emptySlot();

		// The first matching recipe wins and the method returns, so at most one dish is cooked per
		// press.
		for(int i=0; i<recipes_list.Count; i++)
		{
			if(recipes_list[i].validateRecipe(recipe))
			{
				// Pantry update
				for(int j=0; j<recipes_list[i].ingredients.Count; j++)
				{
					int pantry_id = ObjectsActivity.getInstance().getObjectID(ObjectsActivity.getInstance().pantry_objects, recipes_list[i].ingredients[j]);
					ObjectsActivity.getInstance().changeObjectQuantity(ObjectsActivity.getInstance().pantry_objects, pantry_id, -1);

					p_items_quantity[pantry_id].GetComponent<Text>().text = ObjectsActivity.getInstance().pantry_objects[pantry_id].quantity.ToString();
					if(ObjectsActivity.getInstance().pantry_objects[pantry_id].quantity > 0)
						p_items_images[pantry_id].transform.parent.gameObject.GetComponent<Button>().interactable = true;
				}

				// Menu update
				int menu_id = ObjectsActivity.getInstance().getObjectID(ObjectsActivity.getInstance().characters_objects["Chef"], recipes_list[i].result);
				// The dish is found in the Chef menu list by the recipe's result name, and its
				// index doubles as the menu cell index.
				result_image.GetComponent<Image>().sprite = ObjectsActivity.getInstance().characters_objects["Chef"][menu_id].sprite;

				// Starts the result icon's flight to the dish's menu cell; the count itself is
				// raised by the coroutine below.
				iniAnim( m_items_images[menu_id] );

				SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.positive_action, 0.0f, false, 1.0f);
				StartCoroutine( changeMenuObjectQuantity(menu_id) );
				return;
			}
		}

		// No match: the chosen ingredients are not consumed, and their pantry cells are
		// re-enabled.
		for(int i=0; i<new_ingredients.Length; i++)
		{
			if(new_ingredients[i] != string.Empty)
			{
				int pantry_id = ObjectsActivity.getInstance().getObjectID(ObjectsActivity.getInstance().pantry_objects, new_ingredients[i]);
				p_items_images[pantry_id].transform.parent.gameObject.GetComponent<Button>().interactable = true;
			}
		}

		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.negative_action, 0.0f, false, 1.0f);
	}
	
	/// <summary>
	/// Raises the dish count by one at once, then stages the feedback: stars at 0.3 s, the result
	/// image at 0.5 s and the new number at 1.7 s. The iniAnim flight starts alongside and ends at
	/// 1.6 s (0.6 s delay plus 1 s), so the number changes just after the icon lands.
	/// </summary>
	IEnumerator changeMenuObjectQuantity(int id_menu_object)
	{
		// Menu update

		ObjectsActivity.getInstance().changeObjectQuantity(ObjectsActivity.getInstance().characters_objects["Chef"], id_menu_object, 1, "characters_objects_Chef_");

		yield return new WaitForSeconds(0.3f);

		Object.Instantiate( TemplatesActivity.getInstance().getTemplateGObyName("stars_explosion") );
		
		yield return new WaitForSeconds(0.2f);

		result_image.SetActive(true);

		yield return new WaitForSeconds(1.2f);

		m_items_quantity[id_menu_object].GetComponent<Text>().text = ObjectsActivity.getInstance().characters_objects["Chef"][id_menu_object].quantity.ToString();

		// At tutorial five step 7, the helper advances and the screen closes.
		if(AppPlayerPrefs.getValue("tutorial5", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0" && HelperActivity.getInstance().step == 7)
		{
			HelperActivity.getInstance().nextMessage_tutorial5();
			hide();
		}
	}

	/// <summary>
	/// Resets result_image to its starting position and full size. After 0.6 s it moves the image
	/// to dest over 1 s while shrinking it to 0.6 scale, and the move's completion calls DestroyMe
	/// on this object by name.
	/// </summary>
	public void iniAnim(GameObject dest){   
		result_image.GetComponent<RectTransform>().position = result_ini_pos;
		result_image.transform.localScale = new Vector3(1,1,1);
		
		// Stored for DestroyMe, which runs later from the tween callback.
		dest_end = dest;
		
		Hashtable ht = new Hashtable();
		ht.Add("ease", tween_anim);
		ht.Add("onCompleteTarget", gameObject);
		ht.Add("delay", 0.6f);
		ht.Add("onComplete", "DestroyMe");
		LeanTween.move (result_image, dest.transform.position, 1f, ht);
		
		Hashtable ht2 = new Hashtable();
		ht2.Add("delay", 0.6f);
		
		LeanTween.scale(result_image, new Vector3(0.6f,0.6f,0.6f), 1f, ht2);	
	}

	/// <summary>
	/// Tween callback named in iniAnim. It pulses the destination menu icon and hides the result
	/// image, which is reused rather than destroyed.
	/// </summary>
	void DestroyMe(){
		dest_end.gameObject.GetComponent<TweenScaleAnimation>().iniAnim();
		result_image.SetActive(false);
	}
}
