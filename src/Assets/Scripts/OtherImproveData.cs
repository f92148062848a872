/*
 * Describes a purchasable scenery improvement: its stored enabled value, price, icon from
 * Resources and scene object under /Scenario. The constructor hides the object while the value is
 * 0 or 2. Buying sets the value to 1, stores it, shows the object and raises appeal.
 */
using UnityEngine;

public class OtherImproveData
{
	public string 			name = string.Empty;
	public int 				enabled;
	public int				price = -1;
	public Sprite			sprite;
	public GameObject		improve_GO_reference;

	public OtherImproveData(string _name, int _price)
	{
		name = _name;
		enabled = int.Parse(AppPlayerPrefs.getValue(name + "_enabled", AppPlayerPrefs.PARAM_TYPE.INT));
		// While tutorial1 reads "0", the value is forced to 0 in memory only, which keeps the
		// object hidden without rewriting the stored value.
		if (AppPlayerPrefs.getValue("tutorial1", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0")
			enabled = 0;

		price = _price;
		sprite = Resources.Load<Sprite>("improvements/others/" + name);
		improve_GO_reference = GameObject.Find("/Scenario/" + name);

		//hide improve if needed
		if ((enabled == 0)||(enabled == 2))
			improve_GO_reference.SetActive(false);
	}//OtherImproveData

	public void buyOtherImprove()
	{
		enabled = 1;
		AppPlayerPrefs.recordValue(name + "_enabled", enabled.ToString(), AppPlayerPrefs.PARAM_TYPE.INT);
		improve_GO_reference.SetActive(true);
		EventsActivity.getInstance().Main_GUI.increaseStat("appeal", Params.appeal_for_buy_improves, 0.0f);
	}//buyOtherImprove
}//OtherImproveData
