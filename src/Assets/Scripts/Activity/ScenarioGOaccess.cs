using UnityEngine;

//Acceso a objetos del escenario
public class ScenarioGOaccess : MonoBehaviour
{
	/// <summary>
	/// Assigned in the Inspector; nothing in this class sets it.
	/// </summary>
	public GameObject charge;	//carga del mercader (ChargeZone/Charge)
}
