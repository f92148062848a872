/*
 * Shows a special building either as a purchasable icon or as the built model. On Start it looks
 * up its data by id_building, and if that data is not enabled it hides itself and leaves a buy
 * icon in its place. buyBuilding removes the icon, plays an appearance particle effect and marks
 * the data enabled. It then charges the price in coins and reveals the building, scaling up its
 * children.
 */
using UnityEngine;
using System.Collections;

public class SpecialBuilding : MonoBehaviour {
	private SpecialBuildingData building;
	private GameObject buy_icon;

	public int id_building = 100;

	// Use this for initialization
	void Start () {
		building = UrbanActivity.getInstance().getSpecialBuilding(id_building);
		if (building.enabled == 0) {
			inSale();
		}
	}

	public void inSale() {
		buy_icon = (GameObject)Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("buy_special_building"));
		// Setting the parent to this building, setting the local position and then reparenting to
		// the building's parent leaves the icon 1.5 units above the building. It stays visible
		// after this object is deactivated below.
		buy_icon.transform.parent = transform;
		buy_icon.transform.localPosition = new Vector3(0,1.5f,0);
		buy_icon.transform.parent =  transform.parent.transform;
		buy_icon.GetComponent<buy_iconController>().id_house = id_building;
		gameObject.SetActive(false);
	}

	public void buyBuilding() {
		// buy_icon is assigned only in inSale, so a building that was already enabled at Start has
		// no icon and ignores this call.
		if (buy_icon != null) {
			Destroy(buy_icon);
			GameObject particles = (GameObject)Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("Particles_building_appear"));
			particles.transform.parent = transform;
			particles.transform.localPosition = new Vector3(0,0,0);
			particles.transform.parent =  transform.parent.transform;
			building.enableSpecialBuilding();
			ShowBuilding();
			EventsActivity.getInstance().Main_GUI.decreaseStat("coins",building.price,0);
			// Tutorial5 starts only if it has not been recorded as seen and the special building
			// at index 3 is enabled.
			if(AppPlayerPrefs.getValue("tutorial5",AppPlayerPrefs.PARAM_TYPE.BOOL)=="0" && UrbanActivity.getInstance().special_buildings[3].enabled == 1)
				HelperActivity.getInstance().Tutorial5();
		}
	}

	public void ShowBuilding(){
		gameObject.SetActive(true);
		// Every child is hidden first, so the coroutine can make the chosen ones reappear together
		// with a scale animation.
		foreach (Transform child in transform){
			child.gameObject.SetActive(false);
		}
		StartCoroutine(ShowBuildingCoroutine());
	}

	IEnumerator ShowBuildingCoroutine() {
		yield return new WaitForSeconds(0.15f);
		Transform Templates_parent = gameObject.transform;
		Hashtable htb = new Hashtable();
		htb.Add("ease",LeanTweenType.easeOutBack);
		htb.Add("loopType",LeanTweenType.once);

		foreach (Transform child in Templates_parent) {
			// Children named Post_pack or whose name contains place_arrow stay hidden.
			if (child.name != "Post_pack" && !child.name.Contains("place_arrow")) {
				child.gameObject.SetActive(true);
				Vector3 orig_scale = child.gameObject.transform.localScale;
				child.gameObject.transform.localScale = new Vector3(0.85f*orig_scale.x,0.85f*orig_scale.y,0.85f*orig_scale.z);
				// Each child starts at 85% of its scale and eases back with easeOutBack. The
				// integer Random.Range(1,6) yields 1 to 5, so the duration is 0.4 to 0.8 seconds.
				LeanTween.scale(child.gameObject,orig_scale,0.3f+(Random.Range(1,6)/10f),htb);
			}
		}
	}
}
