using UnityEngine;
using System.Collections.Generic;

//Farolas (Streetlight1..N) o bocas de riego (Hydrant1..N), en orden como hijos
public class BrittleObjectsController : MonoBehaviour {
	public delegate void OnRepairAction();
	public event OnRepairAction OnRepair;

	//rompe el hijo id; con 0 uno cualquiera que no este roto
	public void BreakObject(int id){
		if(id == 0){
			List<int> intact_objects = new List<int>();
			for(int i=1; i<=transform.childCount; i++){
				if(!transform.GetChild(i-1).GetComponent<BrittleObject>().b_broken)
					intact_objects.Add(i);
			}
			if(intact_objects.Count == 0)
				return;
			id = intact_objects[Random.Range(0, intact_objects.Count)];
		}
		transform.GetChild(id-1).GetComponent<BrittleObject>().Break();
	}

	public void ObjectRepaired(){
		if(OnRepair != null)
			OnRepair();
	}
}
