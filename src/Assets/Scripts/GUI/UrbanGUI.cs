/*
 * Runs the improvements panel, with a scrollable item list, a submenu that toggles open and
 * closed, and a timed message dialog. showVehicles and showOtherImproves show the panel with its
 * scroll reset, have UrbanActivity load the list, and toggle the submenu. During tutorials 1 and
 * 3, enableSubMenu points the helper arrow at a submenu child or back at the improves button, by
 * tutorial step. lockMessage shows a localized message that fades out after 4 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UrbanGUI : Gui {

	public RectTransform items_scroll;
	public ScrollRect scroll_rect;
	private Vector3 ini_position;
	public GameObject submenu;
	public GameObject dialog;
	public GameObject improves_button;
	public Text dialog_text;

	public override void show () {
		base.show ();
		// Stops leftover scroll motion and puts the content back where Start found it.
		scroll_rect.velocity = new Vector2(0,0);
		items_scroll.localPosition = ini_position;
		Analytics.GetInstance().SendScreen("Improves screen");
		dialog.SetActive(false);
	}

	public void showVehicles () {
		show ();
		UrbanActivity.getInstance().loadVehicles();
		enableSubMenu ();
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.click);
	}

	public void lockMessage (string key) {
		dialog_text.text = Language.Get(key,"Helper");
		// Cancels a fade still running, so a new message gets its full 4 s; this stops every
		// coroutine on the component.
		StopAllCoroutines();
		dialog.SetActive(false);
		dialog.GetComponent<CanvasGroup>().alpha = 1f;
		StartCoroutine(MessageHide());
	}

	IEnumerator MessageHide() {
		yield return new WaitForEndOfFrame();
		dialog.SetActive(true);
		yield return new WaitForSeconds(4f);
		float alpha = 1f;
		while(alpha > 0f){
			yield return new WaitForEndOfFrame();
			// Drops 0.05 per frame, so the fade takes about 20 frames.
			alpha-=0.05f;
			dialog.GetComponent<CanvasGroup>().alpha = alpha;	
		}
		dialog.SetActive(false);
	}

	public void showOtherImproves () {
		show ();
		UrbanActivity.getInstance().loadOther();
		enableSubMenu ();
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.click);
	}

	public void enableSubMenu () {
		// Toggles, so a second call to showVehicles or showOtherImproves closes the submenu.
		submenu.SetActive(!submenu.activeSelf);
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.slide);
		//tutorial
		if(submenu.activeSelf){
			if(HelperActivity.getInstance().current_tutorial == 1 || HelperActivity.getInstance().current_tutorial == 3){
				if(HelperActivity.getInstance().step == 8 || HelperActivity.getInstance().step == 13){
					// In steps 8 and 13, child 1's button is turned off and the arrow points at
					// child 3; in step 4, child 1 is turned on and pointed at. These indices
					// follow the submenu's child order.
					submenu.transform.GetChild(1).GetComponent<Button>().enabled = false;
					HelperActivity.getInstance().Helper_GUI.pointArrowTo(submenu.transform.GetChild(3).gameObject,new Vector2(10f, 55f),GameObject.Find("/UICamera").GetComponent<Camera>(), false);
				} else if(HelperActivity.getInstance().step == 4){
					submenu.transform.GetChild(1).GetComponent<Button>().enabled = true;
					HelperActivity.getInstance().Helper_GUI.pointArrowTo(submenu.transform.GetChild(1).gameObject,new Vector2(10f, 55f),GameObject.Find("/UICamera").GetComponent<Camera>(), false);
				}
			}
		}
		
		//tutorial 
		if(!submenu.activeSelf){
			// Once the submenu is closed in those steps, the arrow goes back to the improves
			// button.
			if(HelperActivity.getInstance().current_tutorial == 1 || HelperActivity.getInstance().current_tutorial == 3){
				if(HelperActivity.getInstance().step == 8 || HelperActivity.getInstance().step == 13 || HelperActivity.getInstance().step == 4){
					HelperActivity.getInstance().Helper_GUI.pointArrowTo(improves_button,new Vector2(10f, 55f),GameObject.Find("/UICamera").GetComponent<Camera>(), false);
				}
			}
		}
	}

	public override void hide () {
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.click);
		base.hide ();
	}

	public void hideImprovesButtons () {
		improves_button.SetActive (false);
		submenu.SetActive (false);
	}

	public void showImprovesButtons () {
		improves_button.SetActive (true);
	}

	public void Start () {
		// Calls base.hide directly, so no click sound plays at startup.
		base.hide ();
		submenu.SetActive (false);
		// The scroll position is captured here, before any show, and show restores it.
		ini_position = items_scroll.localPosition;
	}
}
