/*
 * Describes a special building: its id, price, building icon, a character icon and its scene
 * object under /Scenario, with the enabled value read from stored preferences. Enabling stores 1
 * and then, for certain building names, enables the matching characters and unlocks a vehicle
 * through UrbanActivity. The constructor reads state but never hides or shows the building object.
 */
using UnityEngine;

public class SpecialBuildingData 
{
	public string 			name = string.Empty;
	public int 				id;
	public int 				enabled;
	public int				price = -1;
	public Sprite			sprite;
	public Sprite			character_sprite;
	public GameObject		building_GO_reference;

	public SpecialBuildingData(string _name, int _id, int _price, string character_name)
	{
		name = _name;
		id = _id;
		enabled = int.Parse(AppPlayerPrefs.getValue(name + "_enabled", AppPlayerPrefs.PARAM_TYPE.INT));
		price = _price;
		sprite = Resources.Load<Sprite>("improvements/buildings/" + name);
		// The character icon is loaded from the name passed in, which is separate from the
		// building name.
		character_sprite = Resources.Load<Sprite>("characters/" + character_name);
		building_GO_reference = GameObject.Find("/Scenario/" + name);
	}//SpecialBuildingData

	public void enableSpecialBuilding()
	{
		enabled = 1;
		AppPlayerPrefs.recordValue(name + "_enabled", enabled.ToString(), AppPlayerPrefs.PARAM_TYPE.INT);

		// Names are matched exactly. Any other name only stores the flag.
		if (name == "Post Office")
			UrbanActivity.getInstance().getCharacter("Postwoman").enableCharacter();
		else if (name == "Police Station")
		{
			UrbanActivity.getInstance().getCharacter("Policeman").enableCharacter();
			UrbanActivity.getInstance().getCharacter("Policewoman").enableCharacter();
			// unlockVehicle sets the vehicle's value to 0, so it stays hidden until bought.
			UrbanActivity.getInstance().getVehicle("Police car").unlockVehicle();
		}
		else if (name == "Hospital")
		{
			UrbanActivity.getInstance().getCharacter("Doctorman").enableCharacter();
			UrbanActivity.getInstance().getCharacter("Doctorwoman").enableCharacter();
			UrbanActivity.getInstance().getVehicle("Ambulance").unlockVehicle();
		}
		else if (name == "Gas Station")
			UrbanActivity.getInstance().getCharacter("Workerwoman").enableCharacter();
		else if (name == "Restaurant")
		{
			UrbanActivity.getInstance().getCharacter("Chefman").enableCharacter();
			UrbanActivity.getInstance().getCharacter("Chefwoman").enableCharacter();
		}
	}//enableSpecialBuilding
}//SpecialBuildingData
