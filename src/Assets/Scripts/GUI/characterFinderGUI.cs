/*
 * Moves on-screen markers to follow the characters. Awake collects child markers named character1,
 * character2 and so on until a name is missing, and pairs each with the world object of the
 * UrbanActivity character at the same index. Each LateUpdate shows the markers of enabled
 * characters, placed over their world positions, and hides the rest. selectCharacter runs the
 * character GUI's map button action and has the camera follow the chosen character.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class characterFinderGUI : MonoBehaviour {
	Camera ui_camera;
	public Canvas myCanvas;
	private List<GameObject> characters = new List<GameObject>();
	private List<GameObject> characters_GO = new List<GameObject>();
	public CharacterGUI character_GUI;

	void Awake () {
		ui_camera = GameObject.Find ("UICamera").GetComponent<Camera>();
		// UrbanActivity.characters needs at least as many entries as there are markers, and
		// LateUpdate indexes markers by that list's Count, so the two counts must match.
		for(int i= 1; Extensions.FindChildByName(this.transform, "character"+i); i++){
			characters.Add(Extensions.FindChildByName(this.transform, "character"+i).gameObject);
			characters_GO.Add(UrbanActivity.getInstance().characters[i-1].character_GO_reference);
		}	
	}

	void LateUpdate () {
		for(int j=0; j < UrbanActivity.getInstance().characters.Count; j++){
			// enabled is an int; only 1 shows the marker.
			if(UrbanActivity.getInstance().characters[j].enabled == 1){
				characters[j].SetActive(true);
				Vector2 ViewportPosition;
				// World point to screen through the main camera, then into the canvas's local
				// space through UICamera.
				RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Camera.main.WorldToScreenPoint(characters_GO[j].transform.position), ui_camera, out ViewportPosition);
				// This runs in LateUpdate, so markers use positions after this frame's movement.
				characters[j].transform.position = myCanvas.transform.TransformPoint(ViewportPosition);
			} else {
				characters[j].SetActive(false);
			}
		}
	}

	public void selectCharacter(int id){
		character_GUI.mapButtonClick();
		// id indexes characters_GO, the same order as the markers.
		UrbanActivity.getInstance().TouchCamera.mouseHit.followCharacter(characters_GO[id]);
	}
}
