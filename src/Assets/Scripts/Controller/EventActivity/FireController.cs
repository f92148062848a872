using UnityEngine;

public class FireController : MonoBehaviour {
	public int id_focus;
	float water_time = 0;
	float time_to_fire_off = 3f;	//segundos de agua para apagar el fuego
	bool b_fire_off = false;

	//el camion llama cada frame mientras la manguera llega al fuego
	public void FireOff(){
		water_time += Time.deltaTime;
		if(water_time >= time_to_fire_off && !b_fire_off){
			b_fire_off = true;
			EventsActivity.getInstance().FireFocus_controller.FireDestroyed(id_focus);
		}
	}
}
