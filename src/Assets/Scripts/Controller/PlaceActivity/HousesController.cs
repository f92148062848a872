/*
 * Collects the scene's houses in id order and passes each purchase on: population, feedback
 * animation, the House's own buyHouse and a short pop-in of the now visible model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HousesController : MonoBehaviour {
	public List<House> houses_list = new List<House>();


	// Use this for initialization

	void Start () {
		// Stops at the first missing House number, so the list index is id−1 for every house;
		// unbought houses are put on sale as they are found.
		for(int i=1; GameObject.Find("/Scenario/Houses/House"+i); i++){
			houses_list.Add(GameObject.Find("/Scenario/Houses/House"+i).GetComponent<House>());
			if(houses_list[houses_list.Count-1].b_bought != 1){
				houses_list[houses_list.Count-1].inSale();
			}
		}
	}

	/// <summary>
	/// Expects a one-based house id.
	/// </summary>
	public void buyHouse(int id_house){
		EventsActivity.getInstance().Main_GUI.increaseStat("population",houses_list[id_house-1].getPopulation(),1.8f);
		UrbanActivity.getInstance().setPopulationCarCitiziens();
		EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.POPULATION,houses_list[id_house-1].transform.position, 1);
		houses_list[id_house-1].buyHouse();
		StartCoroutine(waitForShowHouse(id_house));
	}
	/// <summary>
	/// After 0.15 s the house is shown again and each child grows from 85% of its scale to its full
	/// size.
	/// </summary>
	IEnumerator waitForShowHouse(int id_house){
		yield return new WaitForSeconds(0.15f);
		houses_list[id_house-1].gameObject.SetActive(true);
		Transform Templates_parent = houses_list[id_house-1].gameObject.transform;
		Hashtable htb = new Hashtable();
		htb.Add("ease", LeanTweenType.easeOutBack);
		htb.Add("loopType", LeanTweenType.once);
		foreach(Transform child in Templates_parent){
			Vector3 orig_scale = child.gameObject.transform.localScale;
			child.gameObject.transform.localScale = new Vector3((0.85f)*orig_scale.x, (0.85f)*orig_scale.y, (0.85f)*orig_scale.z);
			// Random.Range(1,6) gives 1 to 5, so each child's tween lasts 0.4 to 0.8 seconds.
			LeanTween.scale(child.gameObject, orig_scale, 0.3f+(Random.Range(1,6)/10.0f), htb);
		}
	}

	public int getHousePrice(int id_house){
		return houses_list[id_house-1].getPrice();
	}
	public int getHousePopulation(int id_house){
		return houses_list[id_house-1].getPopulation();
	}
}
