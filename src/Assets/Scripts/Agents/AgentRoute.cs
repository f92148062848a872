/*
 * Moves an agent along a copy of a TrafficController route, one waypoint at a time, and slows or
 * stops it when a forward raycast hits something. In FREE mode it loops over the route and may
 * switch routes at points the controller marks as crossings. In CONTROLLED mode it follows the
 * short list built by setRouteControlled and stops at the end. Each frame the speed is raised or
 * lowered by the acceleration, then clamped, and the ray length follows the speed.
 */
using System.Collections.Generic;
using UnityEngine;

public class AgentRoute : MonoBehaviour {

	#region ENUMS

	public enum AGENT_MODE
	{
		FREE,
		CONTROLLED
	}

	#endregion

	#region PUBLIC_VARIABLES

	public TrafficController 	traffic_controller;
	public AnimationController 	animation_controller;
	/// <summary>
	/// Distance per frame passed to MoveTowards; it is not scaled by Time.deltaTime.
	/// </summary>
	public float				max_speed = 0.2f;
	public float 				aceleration = 0.05f;
	
	#endregion 

	/// <summary>
	/// Y captured in Start; every move snaps the agent back to this height.
	/// </summary>
	private float 				height;

	public List<Vector3> 		wayPoints;	
	public float 				current_speed;
	public AGENT_MODE 			car_mode;
	public int 					route = 1;

	public bool 				b_agent_is_running = false;
	private bool 				b_start_crash = true;
	private float 				crash_time=0;

	public float 				crash_distance = 3; 		//distancia máxima para empezar a comprobar si hay un crash
	private float 				min_distance_stop = 0.5f; 	//distancia mínima para pararse
	/// <summary>
	/// Recomputed each frame as current_speed * 5, clamped to [min_distance_stop, crash_distance]:
	/// speed 0.2 gives 1.0, speed 0.05 gives 0.25, which is raised to 0.5.
	/// </summary>
	private float current_crash_distance = 0.5f; 			//distancia máxima actual

	private float 				random_wait_time = 1;		//tiempo necesario para que deje de comprobarse el crash

	public  int 				step = 0;					//ultimo waypoint visitado
	public  GameObject 			ray;

	void Start () 
	{
		if (traffic_controller == null)
		{
			traffic_controller = GameObject.Find("/traffic_waypoints").GetComponent<TrafficController>();
		}
		height = transform.position.y;
		// GetRange(0, Count) builds a new list, so Clear and Add in setRouteControlled do not
		// alter the controller's route.
		wayPoints = traffic_controller.getWayPoints(route).GetRange(0,traffic_controller.getWayPoints(route).Count);
		getWayPointNear();
	}

	private Vector3 prev_pos = new Vector3(0,0,0);
	private int cnt_speed_0 = 0;

	protected virtual void Update () 
	{
		if (car_mode == AGENT_MODE.FREE || (car_mode == AGENT_MODE.CONTROLLED && b_agent_is_running))
		{
			//move
			if (current_speed != 0)
			{
				// CONTROLLED aims at the waypoint after step, while the arrival check below still
				// tests wayPoints[step].
				if (car_mode == AGENT_MODE.CONTROLLED) 
				{
					step += 1;
				}
				transform.position = Vector3.MoveTowards(transform.position, wayPoints[step] , current_speed);
				transform.position = new Vector3(transform.position.x, height, transform.position.z);	
				
				Quaternion rotationIni = transform.rotation;
				transform.LookAt(wayPoints[step]);
				Quaternion rot = transform.rotation;

				if (car_mode == AGENT_MODE.CONTROLLED) 
				{
					step -= 1;
				}

				// t = deltaTime * 5 turns the agent part of the way each frame instead of
				// snapping; the next line keeps only yaw.
				transform.rotation = Quaternion.Slerp(rotationIni, rot, Time.deltaTime * 5);
				transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);  //fix angle

				//si ha llegado al waypoint
				if (Vector3.Distance(transform.position, wayPoints[step]) < 0.4f) 
				{
					// The crossing test uses the old route and step. The step++ below also runs
					// after changeRoute, so the agent aims one past the nearest waypoint on the
					// new route.
					if (car_mode == AGENT_MODE.FREE && traffic_controller.shouldCross(route, step)) {
						changeRoute();
					} 
						
					step++;

					if (car_mode == AGENT_MODE.FREE && step >= wayPoints.Count) 
					{
						step = 0;
					}
					// With [start, target, target] from setRouteControlled, step goes 0→1 on
					// leaving the start and 1→2 on reaching the target, and 2 >= 3-1 stops the
					// run.
					if (car_mode == AGENT_MODE.CONTROLLED && step >= wayPoints.Count - 1) 
					{
						b_agent_is_running = false;
						UrbanActivity.getInstance().TouchCamera.mouseHit.touch_signal_particles.gameObject.SetActive(false);
					}			
				}

				if (b_agent_is_running) 
				{
					if (animation_controller != null) 
					{
						animation_controller.RunAnim();
					}
				} 
				else
				{
					if (animation_controller != null) 
					{
						animation_controller.IdleAnim();
					}
				}
			}
			
			bool crash = false;

			// hitInfo is read only when crash is true, and the hit sets it first.
			RaycastHit hit, hitInfo; hitInfo = new RaycastHit();
			Ray crashRay = new Ray(ray.transform.position, transform.forward);
			Debug.DrawRay( ray.transform.position, transform.forward * current_crash_distance);

			if (Physics.Raycast(crashRay, out hit, current_crash_distance))
			{
				if (hit.collider.gameObject.tag != "no_collision_with_agents") 
				{
					crash = true;
					hitInfo = hit;

					if (name.Contains("Worker")) 
					{
						if (hit.collider.gameObject.name.Contains("Hydrant") || hit.collider.gameObject.name.Contains("Streetlight")) 
						{
							crash = false;
						}
					}
				}
			}

			if (crash)	//si hay un coche delante
			{
				current_speed -= aceleration;

				// FREE halts inside min_distance_stop; CONTROLLED gets -0.01, and MoveTowards with
				// a negative step backs it away.
				if (hitInfo.distance < min_distance_stop && car_mode == AGENT_MODE.FREE) 
				{
					current_speed= 0;
				}

				if (hitInfo.distance < min_distance_stop && car_mode == AGENT_MODE.CONTROLLED) 
				{
					current_speed= -0.01f;
				}
			}
			else
			{
				//aceleración
				current_speed += aceleration;
			}

			if (car_mode == AGENT_MODE.FREE) 
			{
				current_speed = Mathf.Clamp(current_speed, 0, max_speed);
			}

			if (car_mode == AGENT_MODE.CONTROLLED) 
			{
				current_speed = Mathf.Clamp(current_speed, -0.01f, max_speed);
			}
			
			current_crash_distance = current_speed * 5;
			current_crash_distance = Mathf.Clamp(current_crash_distance, min_distance_stop, crash_distance);
		}


		//COMPROBAR SI CONTROLLED Y SI LLEVA MUCHO TIEMPO CON 0% SPEED
		if (car_mode == AGENT_MODE.CONTROLLED && b_agent_is_running && Vector3.Distance(prev_pos, transform.position) < 0.05f) 
		{
			cnt_speed_0 ++;

			if (cnt_speed_0 > 20) 
			{
				stopRunning();
				UrbanActivity.getInstance().TouchCamera.mouseHit.touch_signal_particles.gameObject.SetActive(false);

				// Leaves a nonzero speed so the next run starts moving at once.
				current_speed = aceleration;
				cnt_speed_0 = 0;
			}
		} 
		else 
		{
			cnt_speed_0 = 0;
		}
		prev_pos = transform.position;
	}


	/// <summary>
	/// _step is applied only together with _route. It feeds getChangeRoute, whose x becomes the new
	/// route, and then getWayPointNear overwrites step.
	/// </summary>
	public void changeRoute(int _route=-1,int _step=-1)
	{
		if (_route != -1) 
		{
			route = _route;

			if (_step != -1) 
			{
				step = _step;
			}
		}

		Vector2 changeRoute_data; 
		changeRoute_data = traffic_controller.getChangeRoute(route, step);

		route = (int)changeRoute_data.x;

		wayPoints = traffic_controller.getWayPoints(route).GetRange(0,traffic_controller.getWayPoints(route).Count);
		getWayPointNear();
	}


	/// <summary>
	/// Leaves car_mode unchanged. The target is added twice so that step + 1 in Update stays in
	/// range on the last leg.
	/// </summary>
	public void setRouteControlled(Vector3 last_way_point)
	{
		wayPoints.Clear();

		wayPoints.Insert(0, transform.position);
		wayPoints.Add (last_way_point);
		wayPoints.Add (last_way_point);

		step = 0;
		b_agent_is_running = true;
	}


	/// <summary>
	/// Takes the controller's nearest index. If that waypoint is more than 90° from forward, the
	/// agent moves on to the next one, wrapping from the last index to 0.
	/// </summary>
	private void getWayPointNear()
	{
		step = traffic_controller.getWayPointNearest(transform.position, route);

		if (Mathf.Abs( Vector3.Angle(transform.forward, (wayPoints[step] - transform.position)) ) > 90 )
		{
			//cambiamos de waypoint pq está muy desorientado
			if (step >= wayPoints.Count - 1) 
			{
				step = 0;
			} 
			else 
			{
				step ++;
			}
		}
	}

	/// <summary>
	/// Virtual so subclasses can replace how a stalled run ends.
	/// </summary>
	protected virtual void stopRunning()
	{
		GetComponent<AgentController>().stopAgent(false);
	}

	public void ClearRoute()
	{
		b_agent_is_running = false;
		if (animation_controller != null)
			animation_controller.IdleAnim();
		wayPoints.Clear();
	}
}
