using UnityEngine;

//Puntos del tutorial: Tutorial1_point1..5, car_point1..2 y Tutorial2_start_collider
public class TutorialPointController : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		HelperActivity helper = HelperActivity.getInstance();
		if (name.StartsWith("car_point"))
		{
			//el colider de la furgoneta es hijo del vehículo
			if (other.gameObject.tag == "vehicle" && other.transform.parent.gameObject == helper.Van)
				helper.nextCarPoint();
		}
		else if (other.gameObject == helper.Workerman)
		{
			if (name == "Tutorial2_start_collider")
				helper.nextMessage_tutorial2();
			else
				helper.nextPoint();
		}
	}
}
