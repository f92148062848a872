using UnityEngine;

// Controlar les coses que es mostren amb els agents quan entren als restaurants
public class entreRestaurantController : MonoBehaviour {
	private RestaurantGUI restaurant_Gui;

	// Use this for initialization
	void Start () {
		restaurant_Gui = GameObject.Find("/Canvas/RestaurantGUI").GetComponent<RestaurantGUI>();
	}
	void OnTriggerEnter(Collider other) {
		// Only objects whose name contains "Chef" stop and open the restaurant GUI.
		if (other.gameObject.name.Contains("Chef")){
			other.gameObject.GetComponent<AgentController>().stopAgent(false);
			restaurant_Gui.showGUI(other.gameObject);
		}
	}
}
