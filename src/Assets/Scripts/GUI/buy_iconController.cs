/*
 * Plays the click sound and opens the BuyGUI found at /Canvas/BuyGUI for the house in id_house.
 */
using UnityEngine;

public class buy_iconController : MonoBehaviour {
	public int id_house;

	public void showBuyGUI() {
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.click);
		GameObject.Find ("/Canvas/BuyGUI").GetComponent<BuyGUI>().showGUI (id_house);
	}
}
