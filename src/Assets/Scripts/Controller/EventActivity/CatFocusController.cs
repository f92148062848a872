using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CatFocusController : MonoBehaviour {
	List<Transform> cat_points = new List<Transform>();
	float min_wait_cat = 30f;
	float max_wait_cat = 90f;

	// Use this for initialization
	void Awake () {
		foreach(Transform t in transform){
			cat_points.Add(t);
		}
	}

	void Start () {
		StartCoroutine(NewCatWait());
	}

	//al rato aparece un gato atrapado en un punto cualquiera
	IEnumerator NewCatWait () {
		yield return new WaitForSeconds(Random.Range(min_wait_cat, max_wait_cat));
		int cat_key = Random.Range(0, cat_points.Count);
		GameObject instance_cat = GameObject.Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("CatIcon")) as GameObject;
		instance_cat.name = "CatIcon";
		instance_cat.transform.parent = cat_points[cat_key];
		instance_cat.transform.localPosition = new Vector3(0,0,0);
		instance_cat.GetComponent<CatIcon>().cat_id = cat_key;
		instance_cat.transform.FindChild("Cat").FindChild("cat").GetComponent<Image>().sprite = Resources.Load<Sprite>("icons/gato"+Random.Range(1,4));
	}

	//el bombero ha bajado el gato: liberamos el punto y esperamos al siguiente
	public void CatSaved(int id){
		Destroy(cat_points[id].GetChild(0).gameObject);
		StartCoroutine(NewCatWait());
	}
}
