using UnityEngine;
using UnityEngine.UI;

/*! 
 * \brief This GUI manages the character view.
 * 
 * When the user walks the character is showned on this GUI.
 * This GUI contains the button of the user and also the map button.
 * Is called from: CharactersActivity.
 * It calls these classes:	UrbanActivity
 *							Compass Activity
 * 							EventsActivity
 */
public class CharacterGUI : Gui
{
	public GameObject characters_image; //< Player character.
	public GameObject character_objects; //< Objects the user holds.
	public GameObject number; //< Number of the object holded.
	public GameObject character_finder; //< Zoom view arrow.
	public GameObject collector_houses; //< Arrow of the collector.
	public GameObject map_button; //< Map button.
	public GameObject target_map_button; //< Target that has the map.
	public GameObject object_icon; //< Object icon that is showned when the user holds an object.
	public Button character_button; //< User button.
	public bool b_blocked; //< Blocks the interaction with buildings and user.
	public MainGUI main_GUI; //< GUI of the main view.
	public Text quantity; //< Quantity of an object holded.
	public Rect Objects_rect; //< Rect that contains the object icon and number.

	/// <summary>
	/// 0 is map mode and 1 is zoom mode; only mapButtonClick changes it.
	/// </summary>
	private int map_button_state; //< Zoom mode activated/disabled.
	private Sprite zoom_icon; //< Sprite of the zoom icon.
	private Sprite map_icon; //< Sprite of the map icon.
	
	void Start ()
	{
		zoom_icon = Resources.Load<Sprite> ("icons/zoom_icon");
		map_icon = Resources.Load<Sprite> ("icons/map_icon");
		hideCharacter ();
	}

	//! Zoom mode management.
	public void mapButtonClick ()
	{
		// While blocked the click does nothing, including the camera mode toggle.
		if (!b_blocked) {
			SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.click, 0, false, 1);
			//Zoom mode enabled
			if (map_button_state == 0) {
				// Entering zoom hides the mission button, improve buttons and compass, and locks
				// the compass.
				map_button.GetComponent<Button> ().image.sprite = zoom_icon;
				map_button_state = 1;
				character_finder.SetActive (true);
				collector_houses.SetActive (true);
				main_GUI.start_mission_btn.SetActive (false);
				UrbanActivity.getInstance ().improves_GUI.hideImprovesButtons ();
				CompassActivity.getInstance ().compass_GO.SetActive (false);
				CompassActivity.getInstance ().locked = true;
				// If tutorial 1 is unfinished and the helper is at step 15, entering zoom advances
				// the tutorial.
				if (AppPlayerPrefs.getValue ("tutorial1", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0") {
					if (HelperActivity.getInstance ().step == 15) {
						HelperActivity.getInstance ().nextMessage_tutorial1 ();
					}
				}
				

			} else { //Zoom mode disabled
				map_button.GetComponent<Button> ().image.sprite = map_icon;
				map_button_state = 0;
				character_finder.SetActive (false);
				collector_houses.SetActive (false);
				// The mission button returns only when the first current event is still
				// BUILD_NOT_REACHED.
				if (EventsActivity.getInstance ().current_events.Count > 0) {
					if (EventsActivity.getInstance ().current_events [0].state == GameEvent.EVENT_STATE.BUILD_NOT_REACHED) {
						main_GUI.start_mission_btn.SetActive (true);
					}
				}
				// Improve buttons return when there are no events or the first one is
				// BUILD_NOT_REACHED.
				if (EventsActivity.getInstance ().current_events.Count == 0 || (EventsActivity.getInstance().current_events.Count > 0 && EventsActivity.getInstance().current_events [0].state == GameEvent.EVENT_STATE.BUILD_NOT_REACHED)) {
					UrbanActivity.getInstance ().improves_GUI.showImprovesButtons ();
				}
				// The compass is shown again only if enabled, but it is unlocked in every case.
				if (CompassActivity.getInstance ().enable) {
					CompassActivity.getInstance ().compass_GO.SetActive (true);
				}
				CompassActivity.getInstance ().locked = false;
			}
			// The camera mover toggles on every accepted click, so it must stay in step with
			// map_button_state.
			target_map_button.GetComponent<TouchCameraMover> ().toggleMode ();
		}
	}

	//! Show the character on this GUI.
	/*!
	 * \param character_sprite Sprite of the character.
	 */
	public void showCharacter (Sprite character_sprite)
	{
		map_button.SetActive (false);
		// A null sprite takes the hide path, which brings the map button back.
		if (character_sprite != null) {
			characters_image.SetActive (true);
			characters_image.GetComponent<Image> ().sprite = character_sprite;
			// The held-object panel appears only after tutorial 2, or after tutorial 1 once the
			// helper step is past 2.
			if (AppPlayerPrefs.getValue ("tutorial2", AppPlayerPrefs.PARAM_TYPE.BOOL) == "1" || (AppPlayerPrefs.getValue ("tutorial1", AppPlayerPrefs.PARAM_TYPE.BOOL) == "1" && HelperActivity.getInstance ().step > 2))
				character_objects.SetActive (true);

			character_button.enabled = true;
		} else {
			hideCharacter ();
		}
	}

	//! Hide the character on this GUI.
	public void hideCharacter ()
	{
		map_button.SetActive (true);
		character_objects.SetActive (false);
		characters_image.SetActive (false);
		number.SetActive (false);
		character_button.enabled = false;
	}

	//! Change the sprite of the object holded.
	/*!
	 * \param Sprite_name Name of the sprite.
	 * \param my_number Number of the object holded.
	 */
	public void changeObjectSprite (string Sprite_name, int my_number = 1)
	{
		// The count badge is shown only for more than one object.
		if (my_number <= 1) {
			number.SetActive (false);
		} else {
			number.SetActive (true);
			quantity.text = my_number.ToString ();
		}
		object_icon.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("objects/" + Sprite_name);
		// The button is re-enabled on every call, so a disable from a previous object does not
		// persist.
		object_icon.transform.parent.gameObject.GetComponent<Button>().enabled = true;
		// Both branches use the same 210x210 size; car-wheel, shopping-bag and letter icons are
		// not clickable.
		if (Sprite_name == "empty-hands" || Sprite_name == "car-wheel" || Sprite_name == "shopping-bag") {
			object_icon.transform.parent.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (210, 210);
			if(Sprite_name == "car-wheel" || Sprite_name == "shopping-bag"){
				object_icon.transform.parent.gameObject.GetComponent<Button>().enabled = false;
			}
		} else {
			object_icon.transform.parent.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (210, 210);
			if(Sprite_name == "letter"){
				object_icon.transform.parent.gameObject.GetComponent<Button>().enabled = false;
			}
		}
	}
}
