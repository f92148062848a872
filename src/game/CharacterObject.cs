using UnityEngine;

//Objeto de la ciudad: quien lo usa, precio, cantidad e icono
[System.Serializable]
public struct CharacterObject
{
	public string name;
	public string users;
	public int price;
	public int quantity;
	public Sprite sprite;
}
