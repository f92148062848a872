using System.Collections.Generic;
using UnityEngine;

public class CharacterObjectsManager : MonoBehaviour
{
	public List<CharacterObject> the_objects;

	//Lista del JSON de recursos
	[System.Serializable]
	public class ObjectsList
	{
		public List<CharacterObject> objects;
	}

	//Carga los objetos del JSON de recursos con sus iconos
	void Awake()
	{
		the_objects = JsonUtility.FromJson<ObjectsList>(Resources.Load<TextAsset>("objects").text).objects;
		for (int i = 0; i < the_objects.Count; i++)
		{
			CharacterObject tmp = the_objects[i];
			tmp.sprite = Resources.Load<Sprite>("objects/" + tmp.name);
			the_objects[i] = tmp;
		}
	}
}
