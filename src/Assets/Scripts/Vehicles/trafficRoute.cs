using UnityEngine;

//la ruta de los vehículos: la misma marcha que AgentRoute (rutas, cruces, crash, semáforos), más la avería y los atascos
public class trafficRoute : AgentRoute {

	public enum CAR_MODE
	{
		FREE,
		CONTROLLED,
		BROKEN
	}

	public GameObject 			bubble;						//aviso de coche averiado

	private float 				stopped_time = 0;			//tiempo parado en modo FREE
	private float 				traffic_jam_time = 10;		//tiempo parado para considerarse atasco (más que un semáforo)
	private bool 				b_traffic_jam = false;

	//el modo es el de AgentRoute: BROKEN no es FREE ni CONTROLLED, así que AgentRoute no lo mueve
	public new CAR_MODE car_mode
	{
		get { return (CAR_MODE)base.car_mode; }
		set { base.car_mode = (AGENT_MODE)value; }
	}

	public bool b_car_is_running
	{
		get { return b_agent_is_running; }
		set { b_agent_is_running = value; }
	}

	protected override void Update () 
	{
		base.Update();

		//si un coche libre lleva rato parado por un crash delante, está en un atasco
		if (car_mode == CAR_MODE.FREE && current_speed == 0) 
		{
			stopped_time += Time.deltaTime;

			if (stopped_time > traffic_jam_time && !b_traffic_jam) 
			{
				b_traffic_jam = true;
				TrafficActivity.getInstance().addCarTrafficJam(this);
			}
		} 
		else 
		{
			stopped_time = 0;

			if (b_traffic_jam) 
			{
				b_traffic_jam = false;
				TrafficActivity.getInstance().removeCarTrafficJam(this);
			}
		}
	}

	protected override void stopRunning()
	{
		GetComponent<carController>().stopCar();
	}

	public void breakCar()
	{
		car_mode = CAR_MODE.BROKEN;
		current_speed = 0;
		bubble.SetActive(true);
	}

	public void repairCar()
	{
		car_mode = CAR_MODE.FREE;
		bubble.SetActive(false);
	}
}
