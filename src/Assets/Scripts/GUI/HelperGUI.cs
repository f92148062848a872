using UnityEngine;
using System.Collections;
using UnityEngine.UI; 

/*! 
 * \brief This is the GUI used for the tutorials.
 * 
 * Here is showned the text of the tutorial and there are the points of the tutorial.
 * This class is called from HelperActivity.
 */
public class HelperGUI : Gui
{
	public Text textComp; //< Text of the current tutorial GUI.
	public Text textComp1; //< Text of the type 1 tutorial GUI.
	public Text textComp2; //< Text of the type 2 tutorial GUI.
	public GameObject dialog; //< Current tutorial GUI.
	public GameObject dialog1; //< Dialog of type 1.
	public GameObject dialog2; //< Dialog of type 2.
	public GameObject next; //< Next button.
	public GameObject lock_screen; //< Screen that blocks the interactions of the user.
	public GameObject character_image; //< Character image that is showed on the dialog of type 1.
	public Button next_button; //< Next button.
	public Image arrow_image; //< Image of the arrow that indicates a point.
	public GameObject arrow; //< Object that contains the arrow of the point.
	public GameObject arrow2; //< Object that contains the arrow of the point of the tutorial 2.
	public GameObject arrow_focus; //< Focus of the arrow.
	public GameObject arrow_focus2; //< Focus of the arrow of the tutorial 2.
	public GameObject rubbish_tutorial; //< Rubbish of the tutorial 5.
	public GameObject rubbish_tutorial2; //< Rubbish of the tutorial 5.
	//Tutorial1
	public GameObject Tutorial1_point1; //< Point 1 of the tutorial 1.
	public GameObject Tutorial1_point2; //< Point 2 of the tutorial 1.
	public GameObject Tutorial1_point3; //< Point 3 of the tutorial 1.
	public GameObject Tutorial1_point4; //< Point 4 of the tutorial 1.
	public GameObject Tutorial1_point5; //< Point 5 of the tutorial 1.
	//Tutorial2
	public GameObject Tutorial2_start_collider; //< Point of the tutorial 2.
	//Tutorial5
	public GameObject StreetLight_point; //< Point 1 of the tutorial 5.

	public GameObject car_point1; //< Point of the tutorial 3.
	public GameObject car_point2; //< Point of the tutorial 3.
	
	private Vector2 arrow_offset; //< Offset position of the arrow.
	private Vector2 arrow_offset2; //< Offset position of the arrow.
	private Camera arrow_camera; //< Camera focus of the arrow.
	private Camera arrow_camera2; //< Camera focus of the arrow.
	private Camera ui_camera; //< Camera of the GUI.
	/// <summary>
	/// When true, the first arrow's image follows the focus object's activeInHierarchy every frame.
	/// </summary>
	private bool arrow_copy_visiblity; //< Copy visibility of the focus.
	/// <summary>
	/// Seconds between letters; each letter also waits one extra frame.
	/// </summary>
	public float Pause = 0.2f; //< Pause between letters of the message.

	//! Event called when a tutorial has show the buy buttons.
	public event OnBuyEnable OnBuy;

	//! OnBuyEnable function.
	public delegate void OnBuyEnable ();

	//! Show the GUI.
	public override void show ()
	{
		base.show ();
		dialog1.SetActive (false);
		dialog2.SetActive (false);
		// show hides both dialogs and both arrows, so pointArrowTo and TypeTextMessage must come
		// after it.
		arrow.SetActive (false);
		arrow2.SetActive (false);
	}

	//! Hide the GUI.
	public override void hide ()
	{
		base.hide ();
	}
	
	//! Initialize the GUI.
	void Start ()
	{
		Tutorial1_point1.SetActive (false);
		Tutorial1_point2.SetActive (false);
		Tutorial1_point3.SetActive (false);
		Tutorial1_point4.SetActive (false);
		Tutorial1_point5.SetActive (false);
		rubbish_tutorial.SetActive (false);
		rubbish_tutorial2.SetActive (false);
		StreetLight_point.SetActive (false);
		character_image.SetActive (false);
		car_point1.SetActive (false);
		car_point2.SetActive (false);
		Tutorial2_start_collider.SetActive (false);
		hide ();
		// ui_camera is set only here; LateUpdate relies on it once an arrow is active.
		ui_camera = GameObject.Find ("/UICamera").GetComponent<Camera> ();
	}

	//! Called when an step of the tutorial wants to show a message.
	/*!
	 * Checks the type of the tutorial message and removes the old step message.
	 * Shows the message with an animated type.
	 * \param message Message to be showned.
	 * \param id Type of the step.
	 * \param button_enabled Is showed the next button?
	 * \param character_name Character of the GUI.
	 */
	public void TypeTextMessage (string message, int id, bool button_enabled = true, string character_name = "")
	{
		if (dialog != null) {
			dialog.SetActive (false);
		}
		next_button.enabled = false;
		next.SetActive (false);
		// Ids other than 1 or 2 reuse the previous dialog and text; if none was chosen before, the
		// dialog stays null.
		if (id == 1) {
			dialog = dialog1;
			textComp = textComp1;
			character_image.SetActive (true);
		} else if (id == 2) {
			dialog = dialog2;
			textComp = textComp2;
			character_image.SetActive (false);
		}
		dialog.SetActive (true);
		textComp.text = string.Empty;
		// Stops a message still being typed, so two coroutines never append to the same text.
		StopAllCoroutines ();
		StartCoroutine (TypeText (message, button_enabled));
		// An empty name falls back to the Workerman sprite.
		if (character_name == string.Empty) {
			character_image.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("characters/Workerman");
		} else {
			character_image.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("characters/" + character_name);
		}
	}

	//! Manages the character to character message animation.
	/*!
	 * \param message Message to be showned.
	 * \param button_enabled Is showed the next button?
	 */
	IEnumerator TypeText (string message, bool button_enabled)
	{
		int count = 0;
		// For example, "Hi" with Pause 0.2 takes two frames plus about 0.4 s before the next
		// button can appear.
		foreach (char letter in message.ToCharArray()) {
			textComp.text += letter;
			yield return 0;
			yield return new WaitForSeconds (Pause);
			count++;
		}
		// The next button is shown or enabled only after the whole message is typed.
		next.SetActive (button_enabled);
		next_button.enabled = button_enabled;
		yield return new WaitForSeconds (1.0f);
	}

	//! Show the buy icons.
	public void showBuyIcons ()
	{
		// The null check covers the case where nothing is subscribed.
		if (OnBuy != null) {
			OnBuy ();
		}
	}

	//! Show the arrow to a GameObject focus.
	/*!
	 * Shows the arrow to the point.
	 * \param focus GameObject that has the focus.
	 * \param offset Position offset.
	 * \param cam Camera that has the focus.
	 * \param _copy_visibility Copies the visibility to the arrow depends of the focus visibility.
	 */
	public void pointArrowTo (GameObject focus, Vector2 offset = new Vector2(), Camera cam = null, bool _copy_visibility = false)
	{
		arrow.SetActive (true);
		arrow_focus = focus;
		arrow_offset = offset;
		arrow_copy_visiblity = _copy_visibility;
		// A null camera means the focus is projected through Camera.main.
		if (cam == null) {
			arrow_camera = Camera.main;
		} else {
			arrow_camera = cam;
		}
	}

	//! Show the second arrow to a GameObject focus.
	/*!
	 * Shows an arrow to the second point.
	 * \param focus GameObject that has the focus.
	 * \param offset Position offset.
	 * \param cam Camera that has the focus.
	 */
	public void pointArrow2To (GameObject focus, Vector2 offset = new Vector2(), Camera cam = null)
	{
		arrow2.SetActive (true);
		arrow_focus2 = focus;
		arrow_offset2 = offset;
		if (cam == null) {
			arrow_camera2 = Camera.main;
		} else {
			arrow_camera2 = cam;
		}
	}

	//! Change the position of the arrows to the new focus position or visibility if have to copy visibility.
	void LateUpdate ()
	{
		if (arrow.activeSelf) {
			// The focus is projected to screen space with its own camera and then back to world
			// with the UI camera. Running in LateUpdate picks up focus movement made in Update.
			arrow.transform.position = ui_camera.ScreenToWorldPoint (arrow_camera.WorldToScreenPoint (arrow_focus.transform.position));
			// The offset is added in local space after placement, and z is forced to 0.
			arrow.transform.localPosition = new Vector3 (arrow.transform.localPosition.x + arrow_offset.x, arrow.transform.localPosition.y + arrow_offset.y, 0);
			if (arrow_copy_visiblity) {
				if (arrow_focus.activeInHierarchy) {
					arrow_image.enabled = true;
				} else {
					arrow_image.enabled = false;
				}
			}
		}
		// The second arrow has no visibility copying; it only tracks position.
		if (arrow2.activeSelf) {
			arrow2.transform.position = ui_camera.ScreenToWorldPoint (arrow_camera2.WorldToScreenPoint (arrow_focus2.transform.position));
			arrow2.transform.localPosition = new Vector3 (arrow2.transform.localPosition.x + arrow_offset2.x, arrow2.transform.localPosition.y + arrow_offset2.y, 0);
		}
	}

}
