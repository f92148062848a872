/*
 * Counts the numbered trash points at start and then, every Params.timeCleanningEvaluation
 * seconds, changes the "cleanning" stat by how many of them hold rubbish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RubishController : MonoBehaviour {
	int number_of_Rubish;
	public int num_active_rubish;
	List<int> active_Rubish = new List<int>();
	int max_number_of_Rubish = 10;
	// Use this for initialization
	void Start () {
		int i = 1;
		for(; GameObject.Find("/Scenario/Trashes/Point"+i); i++){
		}
		number_of_Rubish = i-1;
		StartCoroutine(cleaningEvaluation());
	}

	/// <summary>
	/// The ratio picks the change, e.g. 3 of 10 points gives 0.3, a half decrease; 0 gives a half
	/// increase; 0.5 or more gives the full decrease.
	/// </summary>
	IEnumerator cleaningEvaluation () {
		while(true){
			yield return new WaitForSeconds(Params.timeCleanningEvaluation);
			float range = (float)num_active_rubish/(float)number_of_Rubish;
			Debug.Log ("Range "+range);
			if(range == 0){
				EventsActivity.getInstance().Main_GUI.increaseStat("cleanning",Params.cleanning_decrease_for_rubish/2);
			}else if(range < 0.5f){
				EventsActivity.getInstance().Main_GUI.decreaseStat("cleanning",Params.cleanning_decrease_for_rubish/2);
			}else{
				EventsActivity.getInstance().Main_GUI.decreaseStat("cleanning",Params.cleanning_decrease_for_rubish);
			}
		}
	}
}
