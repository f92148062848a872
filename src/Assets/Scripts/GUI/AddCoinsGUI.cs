using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Soomla.Store;

/// <summary>
/// This is the GUI where the user can add more coins.
/// </summary>
public class AddCoinsGUI : Gui
{
	public Text buy_text1; //< Text of the button.
	public Text buy_text2; //< Text of the button.
	public Text buy_text3; //< Text of the button.
	public Text buy_text_sale; //< Text of the button.
	public Text price_text1; //< Text of the price.
	public Text price_text2; //< Text of the price.
	public Text price_text3; //< Text of the price.
	public Text fake_price_text; //< Text of the fake price.
	public Text waiting_message_text; //< Text of the waiting message.
	public GameObject waiting_message; //< Waiting message.
	public GameObject market_items; //< Market items.
	public GameObject sale; //< The sale image.
	public GameObject fake_price; //< The fake price.
	public GameObject sale_buy_button; //< The button to buy an item in sale.
	public GameObject normal_buy_button; //< The button to buy a normal item.
	public ParentalGateGUI ParentalGate_GUI; //< The parental gate GUI.
	public Image sale_background; //< Background of the sale.
	public bool is_offer; //< Is the app in offer season?

	private bool b_parental_gate; //< Is the parental gate activated?

	//! Hide the game object.
	public override void hide ()
	{
		//If soomla store is prepared stop the IapServices
		if (SoomlaStore.Initialized) {
			// Stops the background billing service that show starts whenever the store is
			// initialized.
			SoomlaStore.StopIabServiceInBg ();
		}
		// This also cancels a pending WaitforBuy and the 15 s WaitLimitCount, so neither can act
		// after the GUI has closed.
		StopAllCoroutines ();
		base.hide ();
	}
	
	//! Enable this script.
	void OnEnable ()
	{
		//Events management
		StoreEvents.OnItemPurchased += onMarketPurchase;
		// These subscriptions are removed in OnDisable, so the handlers stay subscribed only while
		// this object is enabled.
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
	}
	
	//! Disable this script.
	void OnDisable ()
	{
		StoreEvents.OnItemPurchased -= onMarketPurchase;
		StoreEvents.OnMarketPurchaseCancelled -= onMarketPurchaseCancelled;
	}

	//! Show the game object.
	public override void show ()
	{
		base.show ();
		waiting_message.SetActive (false);
		localizateText ();

		// Analytics tracking
		Analytics.GetInstance ().SendScreen ("Monetization screen");
		// Prices are read only when the store is initialized; otherwise the price labels keep
		// whatever text they already had.
		if (SoomlaStore.Initialized) {
			SoomlaStore.StartIabServiceInBg ();
			//Show price of coins
			PurchasableVirtualItem pvi = StoreInfo.GetPurchasableItemWithProductId ("1000_coins");
			MarketItem mi = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem;
			price_text1.text = mi.MarketPriceAndCurrency;

			pvi = StoreInfo.GetPurchasableItemWithProductId ("5000_coins");
			mi = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem;
			price_text2.text = mi.MarketPriceAndCurrency;

			// In offer mode the regular 5000 price moves to the struck-through label, and
			// price_text2 shows the "5000_coins_sale" price.
			if (is_offer) { //If is an offer show the discount
				pvi = StoreInfo.GetPurchasableItemWithProductId ("5000_coins");
				mi = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem;
				fake_price_text.text = mi.MarketPriceAndCurrency;

				pvi = StoreInfo.GetPurchasableItemWithProductId ("5000_coins_sale");
				mi = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem;
				price_text2.text = mi.MarketPriceAndCurrency;
				normal_buy_button.SetActive (false);
			} else {
				// Outside an offer the sale visuals and sale button are hidden, and the background
				// is reset to opaque white.
				sale.SetActive (false);
				fake_price.SetActive (false);
				pvi = StoreInfo.GetPurchasableItemWithProductId ("5000_coins");
				mi = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem;
				price_text2.text = mi.MarketPriceAndCurrency;
				sale_background.color = new Color32 (255, 255, 255, 255);
				sale_buy_button.SetActive (false);
			}

			pvi = StoreInfo.GetPurchasableItemWithProductId ("10000_coins");
			mi = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem;
			price_text3.text = mi.MarketPriceAndCurrency;
		}
	}
	//! Localize all the texts.
	void localizateText ()
	{
		buy_text1.text = Language.Get ("buy", "General").ToUpper ();
		buy_text2.text = Language.Get ("buy", "General").ToUpper ();
		buy_text3.text = Language.Get ("buy", "General").ToUpper ();
		buy_text_sale.text = Language.Get ("buy", "General").ToUpper ();
		waiting_message_text.text = Language.Get ("waiting_message", "General").ToUpper ();
	}

	//! Called when the user wants to buy a pack.
	/*!
	 * If the parental gate is active it will be show.
	 * \param number id of the pack selected for buy.
	 */
	public void buyPack (int number)
	{ 
		Analytics.GetInstance ().SendEvent ("Monetization", "try_to_buy");
		StartCoroutine (WaitforBuy (number));
		market_items.SetActive (false);
		waiting_message.SetActive (true);
	}

	//! Wait before show the parental gate.
	IEnumerator WaitforBuy (int number)
	{
		// The gate or purchase starts 0.3 s later, after buyPack has already swapped the item list
		// for the waiting message.
		yield return new WaitForSeconds(0.3f);
		if (b_parental_gate) {
			ParentalGate_GUI.show ();
			// The pack number is stored on the gate GUI rather than bought here.
			ParentalGate_GUI.item_for_buy = number;
		} else {
			buyItem (number);
		}
	}

	//! Hide this GUI on boot.
	public void Start ()
	{
		hide ();
	}

	//! This is called when the user cancels the transaction with store.
	/*!
	 * \param pvi PurchasableVirtualItem purchased.
	 */
	public void onMarketPurchaseCancelled (PurchasableVirtualItem pvi)
	{
		// A cancelled purchase closes the whole GUI; hide also stops the pending coroutines.
		hide ();
	}
	
	//! Called when the user purchases an item.
	/*!
	 * \param pvi PurchasableVirtualItem purchased.
	 * \param payload Payload of the item.
	 */
	public void onMarketPurchase (PurchasableVirtualItem pvi, string payload)
	{
		// Every completed purchase reports a BUYER web service call before the GUI closes.
		GameObject.Find ("/Main").GetComponent<WebServices> ().sendWebService (WebServices.WS_TYPE.BUYER, 0);
		hide ();
	}

	//! Show the waiting message.
	public void showWait ()
	{
		market_items.SetActive (false);
		waiting_message.SetActive (true);
		StartCoroutine (WaitLimitCount ());
	}

	//! Start the purchase in SoomlaStore.
	/*!
	 * \param item_for_buy item selected for the purchase.
	 */
	public void buyItem (int item_for_buy)
	{
		//Buy an item
		if (item_for_buy == 50002) {
			// 50002 is the one pack number that does not follow the "<number>_coins" pattern; it
			// selects the sale product.
			StoreInventory.BuyItem ("5000_coins_sale");
		} else {
			string end_string = "_coins";
			// The product id is the pack number plus "_coins", so 1000 becomes "1000_coins".
			StoreInventory.BuyItem (item_for_buy + end_string);
		}
		showWait ();
	}

	//! Shows the market items again after waiting for the store.
	IEnumerator WaitLimitCount ()
	{
		// After 15 s the item list returns even if no purchase or cancel event arrived.
		yield return new WaitForSeconds(15);
		market_items.SetActive (true);
		waiting_message.SetActive (false);
	}
}
