using UnityEngine;

public class ChefController : MonoBehaviour {

	public 	GameObject 			shopping_bag_GO,		//prefab de la bolsa que guardará los objetos
								entry_shop,				//objetos de compra/venta
								entry_restaurant,
								take_items;		//objetos de items que lleva el chef
	public  AnimationController anim;

	public bool is_shopping_bag;						//si tiene bolsa o no

	private AgentController agent_controller;


	void OnEnable()
	{
		// agent_controller is set in Awake, which Unity runs before OnEnable on the same object.
		agent_controller.OnSelected += enableEntries;
		agent_controller.OnDeselected += disableEntries;
		agent_controller.OnChangeObject += changeObject;
	}

	void OnDisable()
	{
		agent_controller.OnSelected -= enableEntries;
		agent_controller.OnDeselected -= disableEntries;
		agent_controller.OnChangeObject -= changeObject;
	}

	void Awake()
	{
		agent_controller = GetComponent<AgentController>();
	}

	void Start()
	{
		hideShoppingBag();
	}

	//método que llama el agente cuando compra algo.
	//Activa el objeto 3D y cambia el estado al agente para reflejarlo en la animación
	public void showShoppingBag()
	{
		shopping_bag_GO.SetActive(true);
		is_shopping_bag = true;
		anim.b_taking_object = true;

		// At tutorial step 5, buying something moves the tutorial on and leaves only the
		// restaurant entry active.
		if (AppPlayerPrefs.getValue("tutorial5", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0" && HelperActivity.getInstance().step == 5) 
		{
			HelperActivity.getInstance().nextMessage_tutorial5();
			entry_shop.SetActive(false);
			entry_restaurant.SetActive(true);
		}
	}

	public void hideShoppingBag()
	{
		shopping_bag_GO.SetActive(false);
		is_shopping_bag = false;
		anim.b_taking_object = false;
	}


	public void enableEntries()
	{
		entry_shop.SetActive(true);
		entry_restaurant.SetActive(true);
		// At tutorial step 4 only the shop entry is offered.
		if (AppPlayerPrefs.getValue("tutorial5", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0" && HelperActivity.getInstance().step == 4) 
		{
			entry_restaurant.SetActive(false);
		}
	}

	public void disableEntries()
	{
		entry_shop.SetActive(false);
		entry_restaurant.SetActive(false);
	}

	/// <summary>
	/// Shows only the carried item whose name matches the selected object and hides every other
	/// one.
	/// </summary>
	public void changeObject()
	{
		foreach (Transform item in take_items.transform) 
		{
			if(item.name == agent_controller.selected_object.name)
				item.gameObject.SetActive(true);
			else
				item.gameObject.SetActive(false);
		}
	}


}
