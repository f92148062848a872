using UnityEngine;
using System.Collections;

public class RubishPoint : MonoBehaviour {
	private GameObject Rubish_bag;

	private Rubish_bag rubish_script;
	private RubishController rubish_controller;

	public int id_Rubish = 1;

	// Use this for initialization
	void Start () {
		// Instanciem la bossa de brossa a partir de la plantilla
		Rubish_bag = Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("Rubish_bag"));
		Rubish_bag.name = "Rubish_bag";
		Transform orig_place = Rubish_bag.transform;
		// inserim el punt de brossa a scena
		Rubish_bag.transform.SetParent(GameObject.Find("/Scenario/Trashes/Point"+id_Rubish).transform);
		// reajustem la posició del punt de brossa
		Rubish_bag.transform.localPosition = orig_place.position;
		Rubish_bag.transform.localRotation = orig_place.rotation;
		Rubish_bag.transform.localScale = orig_place.localScale;
		// recuperem scrits necessaris
		rubish_script = Rubish_bag.GetComponent<Rubish_bag>();
		// The controller is read from the parent object, so each point must sit under an object
		// with a RubishController.
		rubish_controller = transform.parent.gameObject.GetComponent<RubishController>();

		// Saved flags restore the bags shown before. Only the second bag counts in
		// num_active_rubish, the same rule production and cleaning use. int.Parse throws if the
		// stored value is not an integer.
		if (int.Parse(AppPlayerPrefs.getValue("Rubish"+id_Rubish+"_bag1_enabled",AppPlayerPrefs.PARAM_TYPE.BOOL))==1) {
			rubish_script.showBag();
		}
		if (int.Parse(AppPlayerPrefs.getValue("Rubish"+id_Rubish+"_bag2_enabled",AppPlayerPrefs.PARAM_TYPE.BOOL))==1) {
			rubish_script.showBag();
			rubish_controller.num_active_rubish++;
		}
		StartCoroutine(RubishProduction());
	}
	
	// Co-rutina per generar brossa al punt
	IEnumerator RubishProduction(){
		while(true)
		{
			// A new bag appears every 60 s to Params.maxTimeWaitForRubish s.
			float wait_time = Random.Range(60f, Params.maxTimeWaitForRubish);
			yield return new WaitForSeconds(wait_time);

			// The flag is saved before showBag so the save matches what is shown. With both bags
			// already active nothing is recorded or counted, and showBag only re-activates bag2.
			if (!rubish_script.bag1.activeSelf && !rubish_script.bag2.activeSelf) {
				AppPlayerPrefs.recordValue("Rubish"+id_Rubish+"_bag1_enabled","1",AppPlayerPrefs.PARAM_TYPE.BOOL);}
			else if (rubish_script.bag1.activeSelf && !rubish_script.bag2.activeSelf) {
				AppPlayerPrefs.recordValue("Rubish"+id_Rubish+"_bag2_enabled","1",AppPlayerPrefs.PARAM_TYPE.BOOL);
				// incrementem el numero d'active rubish per saber quin fa apareixer
				rubish_controller.num_active_rubish++;}
			rubish_script.showBag();
		}
	}

	public void CleanRubish(){
		// Only a visible second bag was counted, so only that one is subtracted.
		if (rubish_script.bag2.activeSelf) {
			// reduim el numero d'active rubish en 1
			rubish_controller.num_active_rubish--;
		}
		AppPlayerPrefs.recordValue("Rubish"+id_Rubish+"_bag1_enabled","0",AppPlayerPrefs.PARAM_TYPE.BOOL);
		AppPlayerPrefs.recordValue("Rubish"+id_Rubish+"_bag2_enabled","0",AppPlayerPrefs.PARAM_TYPE.BOOL);
		EventsActivity.getInstance().Main_GUI.increaseStat("cleanning",Params.rubish_bag,1.8f);
		EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.CLEANING,this.transform.position,1);		
		destroyGO.disableGOexplosion(this.Rubish_bag.transform);
		rubish_script.hideBags();
	}
}
