/*
 * Holds a character's stored enabled value and its scene object under /Agents, looked up by name.
 * Enabling stores 1, shows the object and plays a jump, and for names containing "woman" it also
 * shows a help message.
 */
using UnityEngine;
using System.Linq;
using System;

public class CharacterData 
{
	public string 			name = string.Empty;
	public int 				enabled;
	public GameObject		character_GO_reference;

	public CharacterData(string _name)
	{
		name = _name;
		enabled = int.Parse(AppPlayerPrefs.getValue(name + "_enabled", AppPlayerPrefs.PARAM_TYPE.INT));
		character_GO_reference = GameObject.Find("/Agents/" + name);
	}//CharacterData

	public void enableCharacter()
	{
		enabled = 1;
		AppPlayerPrefs.recordValue(name + "_enabled", enabled.ToString(), AppPlayerPrefs.PARAM_TYPE.INT);
		character_GO_reference.SetActive(true);
		character_GO_reference.GetComponent<AgentRoute>().animation_controller.JumpAnim();

		if (name.Contains("woman"))
		{
			// For "Postwoman" this gives the key "help_Post".
			string message_key = "help_" + name.Replace("woman", string.Empty);
			HelperActivity.getInstance().showCharacterMessage(message_key, name);
		}
	}//enableCharacter
}//CharacterData
