using UnityEngine;

//Gato atrapado en un punto: hijo "Cat" (trigger de la escalera) con la imagen "cat"
public class CatIcon : MonoBehaviour {
	public int cat_id;
}
