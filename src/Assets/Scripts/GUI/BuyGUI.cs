using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

/*! 
 * \brief This GUI is for buy new buildings.
 * 
 * The user can buy normal buildings and special buildings or cancel the operation and close the GUI.
 * When the user select a building shows all his data.
 * This GUI is managed by HousesController class.
 */
public class BuyGUI : Gui
{
	public HousesController house_controller; //< HousesController class.
	private int id_house; //< Id of the house.
	public Text price_text; //< Text of the price.
	public Text price_text2; //< Text of the price.
	public Text descrip_text; //< Text of the description.
	public Text title_text2; //< Text of the building name.
	public Text title_text; //< Text of the button.
	public Text title_text_special; //< Text of the button.
	public Button ok_button; //< Button to buy.
	public Button ok_button2; //< Button to buy.
	public Image texture_buidling; //< Texture of the building.
	public Image texture_character; //< Texture of the character.
	public GameObject buyHouseGUI; //< GameObject of the buy house GUI.
	public GameObject buySpecialBuildingGUI; //< GameObject of the buy special building GUI.

	//! Call to show the BuyGUI.
	/*!
	 * We only can buy a building if we have coins enough.
	 * The interface is different for normal building and special buildings.
	 * \param _id_house Id of the building.
	 */
	public void showGUI(int _id_house)
	{
		show ();
		id_house = _id_house;
		//Special building inteface
		if (_id_house > 100) {
			buyHouseGUI.SetActive (false);
			//Get the data of the building
			SpecialBuildingData item_used = UrbanActivity.getInstance ().getSpecialBuilding (id_house);
			price_text2.text = item_used.price.ToString ();
			texture_buidling.sprite = item_used.sprite;
			texture_character.sprite = item_used.character_sprite;
			title_text2.text = Language.Get (item_used.name, "General");

			title_text_special.text = Language.Get ("buy", "General").ToUpper ();
			// The price is parsed back from the label just set and compared with the "Coins"
			// balance. A balance equal to the price is enough; for example, price 500 with balance
			// 500 enables the button.
			if (int.Parse (price_text2.text) > StoreInventory.GetItemBalance ("Coins")) { //No enough money--> dont allow to buy
				ok_button2.interactable = false;
				// Red marks an unaffordable price and blue an affordable one; both branches set
				// the colour, so none is left over from a previous building.
				price_text2.color = new Color32 (238, 32, 48, 255);
			} else { //Enough money to buy
				ok_button2.interactable = true;
				price_text2.color = new Color32 (85, 136, 204, 255);
			}
		} else { //Normal building
			price_text.text = house_controller.getHousePrice (id_house).ToString ();
			title_text.text = Language.Get ("buy", "General").ToUpper ();
			if (int.Parse (price_text.text) > StoreInventory.GetItemBalance ("Coins")) { //No enough money--> dont allow to buy
				ok_button.interactable = false;
				price_text.color = new Color32 (238, 32, 48, 255);
				descrip_text.text = Language.Get ("no_money", "General");
			} else { //Enough money to buy
				ok_button.interactable = true;
				price_text.color = new Color32 (85, 136, 204, 255);
				descrip_text.text = Language.Get ("buy_confirmation", "General");
			}
			buySpecialBuildingGUI.SetActive (false);
		}
	}
	
	//! Hide the GUI.
	public override void hide ()
	{
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.click, 0, false, 1);
		base.hide ();
	}

	//! Buys the selected building and hides the GUI.
	public void buy ()
	{
		//Call the house controller to buy a building
		if (id_house < 100) {
			house_controller.buyHouse (id_house);
		} else {
			// Special buildings are bought through their own SpecialBuilding component, then an
			// "Actions" event named "buy_" plus the building name is sent.
			UrbanActivity.getInstance ().getSpecialBuilding (id_house).building_GO_reference.GetComponent<SpecialBuilding> ().buyBuilding ();
			Analytics.GetInstance ().SendEvent ("Actions", "buy_" + UrbanActivity.getInstance ().getSpecialBuilding (id_house).name);
		}
		hide ();
	}

	//! Hide this GUI on boot.
	public void Start ()
	{
		// Calls base.hide directly, so boot does not play the click sound that this class's hide
		// adds.
		base.hide ();
	}
}
