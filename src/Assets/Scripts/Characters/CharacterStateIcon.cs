using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CharacterStateIcon
/// Sistema de iconos que se adjunta a los personajes para reflejar sus estados (infectado, hambriento...)
/// </summary>
 
public class CharacterStateIcon : MonoBehaviour {

	public  Image icon;
	public  Image bubble;
	
	//Utilizamos iconos *.png que se guardan en Resource
	//Cambiamos el icono y el color del bubble según el estado
	public void change_icon(string icon_path, Color32 _color)
	{
		// Resources.Load returns null for a missing path, which leaves the icon with no sprite.
		icon.sprite = Resources.Load<Sprite>(icon_path);
		bubble.color = _color;
	}
	

	//Rotamos 28 grados para que queden a la par
	void OnEnable()
	{
		// An angle of 332 on x is the same as -28°.
		transform.eulerAngles = new Vector3(332,0,0);
	}
}
