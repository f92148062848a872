/*
 * Handles arrivals at the shop entrance trigger. A Chef without a shopping bag is stopped. If the
 * shop shows its empty advice after tutorial5, a selected Chef gets a cashier message; otherwise
 * the shop GUI opens for that Chef. A hook carrying the Charge vehicle drops it through leaveCar,
 * and the shop restocks.
 */
using UnityEngine;

public class entryShopController : MonoBehaviour {
	private ShopGUI shop_Gui;
	private ShopController shop_controller;

	// Use this for initialization
	void Start () {
		shop_Gui = GameObject.Find("/Canvas/ShopGUI").GetComponent<ShopGUI>();
		shop_controller = transform.parent.gameObject.GetComponent<ShopController>();
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name.Contains("Chef") && !other.gameObject.GetComponent<ChefController>().is_shopping_bag){
			other.gameObject.GetComponent<AgentController>().stopAgent(false);
			if (shop_controller.empty_shop_advice.activeSelf && AppPlayerPrefs.getValue("tutorial5",AppPlayerPrefs.PARAM_TYPE.BOOL)=="1") {
				if (other.gameObject.GetComponent<AgentController>().selected) {
					HelperActivity.getInstance().showCharacterMessage("mission_tutorial2","cashier");
				}
			}
			else {
				shop_Gui.showGUI(other.gameObject);
			}
		}
		else if (other.gameObject.name == "hook" && other.gameObject.GetComponent<hookCollision>().car_hooked != null && other.gameObject.GetComponent<hookCollision>().car_hooked.name == "Charge"){
			other.gameObject.GetComponent<hookCollision>().leaveCar();
			shop_controller.RestoreShopItems();
		}
	}
}
