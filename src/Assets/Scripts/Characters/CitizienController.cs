using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Citizen that wanders between waypoints, gets hungry or ill, and reacts to chefs and doctors that
/// walk into it.
/// </summary>
public class CitizienController : MonoBehaviour {

	public AnimationController		animation_controller;
		 
	public CITIZIEN_STATE 			citizien_state;
	public CITIZIEN_TYPE 			citizien_type;
	private CharacterObject			desired_object;

	public int 						current_waypoint;
	public bool 					is_walking = false,
									is_hungry = false;

	private	float					citizien_speed=0.04f;		//por defecto jóvenes y adultos andan a una velocidad de 0.04, los niños corren más y los mayores andan más lento 
	private Quaternion 				look_to;					//rotación donde mira en cada momento

	private 	GameObject 			citizien_state_GO;
	private	citizienWaypointsController citizien_points;


	void Awake()
	{
		// Speeds are per frame. Old citizens use 0.02, children 0.06 and the rest 0.04. Anything
		// at or above 0.05 plays Run instead of Walk.
		if (citizien_type == CITIZIEN_TYPE.OLD) 	
		{
			citizien_speed=0.02f;
			animation_controller.anim["Walk"].speed=0.1f;
		}
		else if (citizien_type == CITIZIEN_TYPE.CHILD) 
		{
			citizien_speed=0.06f;
		}

		citizien_points = GameObject.Find("/waypoints").GetComponent<citizienWaypointsController>();
	}

	void Start () 
	{
		//buscamos una posición aleatoria inicial

		current_waypoint = citizien_points.getRandomIniPoint();
		transform.position = citizien_points.waypoints[current_waypoint];

		citizien_state = CITIZIEN_STATE.NORMAL;

		StartCoroutine(citizienStateMachine()); 

		// Registers this citizen in the PNJ_controller Citiziens list.
		EventsActivity.getInstance().PNJ_controller.Citiziens.Add(gameObject);
	}

	void OnEnable()
	{
	}

	/// <summary>
	/// State loop that runs for as long as the coroutine is not stopped. changeState with
	/// reset_coroutines restarts it.
	/// </summary>
	private IEnumerator citizienStateMachine()
	{
		while (true) 
		{
			yield return new WaitForEndOfFrame();

			if (citizien_state == CITIZIEN_STATE.NORMAL) 
			{
				//idle
				animation_controller.IdleAnim();

				//esperamos un ratito en parado
				yield return new WaitForSeconds(UnityEngine.Random.Range(5,15)); 

				//cambio de estado con cierta probabilidad
				int probability = UnityEngine.Random.Range(1,11);

				// Random.Range(1,11) gives 1 to 10. So 1–7 (70%) starts walking, 10 (10%) makes
				// the citizen hungry, and 8–9 stays idle.
				if (probability <= 7) 
				{
					changeState(CITIZIEN_STATE.WALKING);
				} 
				else if (probability == 10) 
				{
					changeState(CITIZIEN_STATE.HUNGRY);
				}
			}
			else if (citizien_state == CITIZIEN_STATE.WALKING) 
			{
				//calculamos la rotacion donde vamos a mirar
				is_walking = true;

				Quaternion rotationIni = transform.rotation;
				transform.LookAt(citizien_points.waypoints[current_waypoint]);
				look_to  = transform.rotation;
				transform.rotation = rotationIni;

				//animación de andar

				if (citizien_speed<0.05) 
				{
					animation_controller.WalkAnim();
				}
				else
				{
					animation_controller.RunAnim();
				}


				// is_walking is cleared by Arrive when a waypoint trigger is reached.
				while (is_walking) 
				{
					yield return new WaitForEndOfFrame();
				}

				//tras acabar de caminar, con cierta probabilidad parará de andar
				int probability = UnityEngine.Random.Range(1,11);

				// 30% chance to stop after each leg. Otherwise WALKING repeats towards the next
				// waypoint.
				if (probability <= 3) 
				{
					changeState(CITIZIEN_STATE.NORMAL);
				} 
			}
			else if (citizien_state == CITIZIEN_STATE.HUNGRY) 
			{
				is_hungry = true;
				// Hunger ends either when the countdown runs out or when a chef serves the right
				// object.
				Coroutine count_down = StartCoroutine(countDownHungry());
				while (is_hungry) 
				{
					yield return new WaitForEndOfFrame();
				}
				StopCoroutine(count_down);

				changeState(CITIZIEN_STATE.NORMAL);

				yield return new WaitForSeconds(1f);
			}
			else if (citizien_state == CITIZIEN_STATE.ILL) 
			{
				//bucle infinito en ill
				yield return new WaitForSeconds(1f);
			}
		}
	}
		

	//forzamos el estado de hambre cuando empieza el evento restaurantes
	public void forceHungryState()
	{
		// changeState picks a random object first. The pizza choice below has to come after it so
		// it is not overwritten.
		current_waypoint = 0;
		transform.position = citizien_points.waypoints[current_waypoint];

		transform.position = citizien_points.waypoints[current_waypoint];

		changeState(CITIZIEN_STATE.HUNGRY,true);
		// This also stops the state machine that changeState just restarted. The citizen stays
		// hungry with no countdown until changeState is called with reset_coroutines.
		StopAllCoroutines();

		desired_object = ObjectsActivity.getInstance().characters_objects["Chef"][1]; //pizza

		citizien_state_GO.SetActive(true);
		citizien_state_GO.GetComponent<CharacterStateIcon>().change_icon("objects/pizza", new Color32( 255,255,255,255 ));

		is_walking = false;

		animation_controller.IdleAnim();
	}


	private IEnumerator countDownHungry(bool b_infinite=false)
	{
		// The integer overload gives 60 to 179 seconds.
		int waiting_seconds = UnityEngine.Random.Range(60,180);

		if (b_infinite) 
		{
			waiting_seconds = 999999;
		}

		yield return new WaitForSeconds(waiting_seconds); //tic

		is_hungry = false;
	}
	 


	public void changeState (CITIZIEN_STATE _state, bool reset_coroutines = false)
	{
		if (_state == CITIZIEN_STATE.ILL || _state == CITIZIEN_STATE.HUNGRY) 
		{ 
			// Entering ILL or HUNGRY clears the citizen's rotation.
			transform.localEulerAngles = new Vector3(0,0,0);

			//instanciamos el prefab de icono de estado que tenemos en templates
			if (citizien_state_GO == null) 
			{
				citizien_state_GO = (GameObject)Instantiate ( TemplatesActivity.getInstance().getTemplateGObyName("character_state") );
				citizien_state_GO.transform.position = transform.position + new Vector3(-1,2.4f,0);
				citizien_state_GO.transform.localEulerAngles = new Vector3(331,0,0);
				citizien_state_GO.transform.parent = transform;
			}

			if (_state == CITIZIEN_STATE.ILL) 
			{
				animation_controller.enabled = true;
				animation_controller.IdleAnim();

				citizien_state_GO.SetActive ( true );
				citizien_state_GO.transform.position = transform.position + new Vector3(-1,2.4f,0);
				citizien_state_GO.GetComponent<CharacterStateIcon>().change_icon("icons/skull", new Color32( 203,154,255,255 ));

				transform.GetChild(0).GetChild(0).GetComponent<SkinnedMeshRenderer>().material.SetColor("_Color",new Color32( 129,152,236,255 ));
			} 
			else 
			{
				//elección aleatoria del objeto buscado desde el JSON de recursos
				desired_object = ObjectsActivity.getInstance().characters_objects["Chef"][UnityEngine.Random.Range(0,ObjectsActivity.getInstance().characters_objects["Chef"].Count)];

				//es niño y quiere un café
				while (citizien_type == CITIZIEN_TYPE.CHILD && desired_object.name=="coffee") 
				{
					desired_object = ObjectsActivity.getInstance().characters_objects["Chef"][UnityEngine.Random.Range(0,ObjectsActivity.getInstance().characters_objects["Chef"].Count)];
				}

				citizien_state_GO.SetActive ( true );
				citizien_state_GO.GetComponent<CharacterStateIcon>().change_icon("objects/" + desired_object.name, new Color32( 255,255,255,255 ));
			}
		}

		if (_state==CITIZIEN_STATE.NORMAL) 
		{	
			
			if (citizien_state_GO != null) 
			{
				citizien_state_GO.SetActive ( false );
			}

			transform.GetChild(0).GetChild(0).GetComponent<SkinnedMeshRenderer>().material.SetColor("_Color",new Color32( 201,201,201,255 ));
		}

		if (_state==CITIZIEN_STATE.WALKING) 
		{
			
		}

		this.citizien_state = _state;
		// Stops every coroutine, including the hunger countdown, and clears both wait flags so the
		// new state machine does not wait on old ones.
		if (reset_coroutines) 	
		{
			StopAllCoroutines();
			is_hungry = is_walking = false;
			StartCoroutine (citizienStateMachine());
		}
	}

	/// <summary>
	/// A chef carrying the wanted object earns appeal and coins and gives up that object. Any other
	/// chef gets a message, but only outside a tutorial.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		//si el other es un chef y su objeto es igual al objeto deseado por el personaje
		if (citizien_state == CITIZIEN_STATE.HUNGRY && other.gameObject.name.Contains("Chef")) {
			if (other.gameObject.GetComponent<AgentController>().selected_object.name ==  desired_object.name) 
			{
				//muestra animación de salto, quita hambre, aumenta reputación y elimina el producto del inventario del chef
				animation_controller.JumpAnim();

				//increase appeal
				EventsActivity.getInstance().Main_GUI.increaseStat("appeal",Params.appeal_comission,1.8f);
				EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.APPEAL,transform.position,1);

				//increase coins
				EventsActivity.getInstance().Main_GUI.increaseStat("coins",other.gameObject.GetComponent<AgentController>().selected_object.price,1.8f);
				EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.MONEY,transform.position,1);

				//change selected object
				other.gameObject.GetComponent<AgentController>().wastePersonalObject( other.gameObject.GetComponent<AgentController>().selected_object.name );
				other.gameObject.GetComponent<AgentController>().ChangeSelectedObject(ObjectsActivity.getInstance().empty_hands);

				//pause
				other.gameObject.GetComponent<AgentController>().stopAgent(true);
				is_hungry = false;

				SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.positive_action);

				if (AppPlayerPrefs.getValue("tutorial5", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0" && HelperActivity.getInstance().step == 8) 
				{
					HelperActivity.getInstance().nextMessage_tutorial5();

					//cambiamos a normal
					changeState(CITIZIEN_STATE.NORMAL,true);
				}

			}
			else //si el chef no lleva el objeto que le gustaría, se lo dice
			{
				if (HelperActivity.getInstance().current_tutorial == 0) 
				{ //solo si no estamos en el tutorial. (parado no)
					HelperActivity.getInstance().showCharacterMessage("chef_hungry_citizien",other.gameObject.name);
				}
			}

		}

		//si el other es el doctor y no lleva la vacuna, le dice que tendría que ir a la tienda a por ella
		if (citizien_state == CITIZIEN_STATE.ILL && other.gameObject.name.Contains("Doctor")) 
		{
			if (other.gameObject.GetComponent<AgentController>().selected_object.name !=  "vaccine") 
			{
				HelperActivity.getInstance().showCharacterMessage("doctor_vaccine",other.gameObject.name);
			}
		}
	}

	/// <summary>
	/// The citizen moves back and forth along the waypoint list. The ends turn it around, and in
	/// between Random.Range(1,3) picks 1 or 2 to go forward or back with equal chance.
	/// </summary>
	public void Arrive()
	{
		//va cambiando de dirección cuando llega a cada waypoint

		if (current_waypoint == citizien_points.waypoints.Count -1) //es el último
		{
			current_waypoint--;
		}
		else if (current_waypoint == 0) //es el primero
		{
			current_waypoint++;
		}
		else
		{
			if (UnityEngine.Random.Range(1,3) == 1 ) 
			{
				current_waypoint++;
			}
			else
			{
				current_waypoint--;
			}
		}
		is_walking = false;
	}
	 
	public enum CITIZIEN_STATE
	{
		NORMAL,
		WALKING,
		ILL,
		HUNGRY
	}

	public enum CITIZIEN_TYPE
	{
		CHILD,
		YOUNG,
		OLD
	}
	 

	void Update () 
	{
		// Moves only while walking and while the Animation component is enabled.
		if (is_walking && animation_controller.anim.enabled) 
		{
			transform.position = Vector3.MoveTowards(transform.position, citizien_points.waypoints[current_waypoint] , citizien_speed);

			if (transform.rotation != look_to) 
			{
				transform.rotation = Quaternion.Lerp(transform.rotation, look_to, Time.smoothDeltaTime * 6.0f);
				transform.localEulerAngles = new Vector3 ( 0, transform.localEulerAngles.y, 0 );
			}
				
			// Starts the walk or run clip again if it has finished, so a walking citizen never
			// freezes in a clip.
			if (animation_controller.anim.isPlaying == false) 
			{
				if (citizien_speed<0.05) 
				{
					animation_controller.WalkAnim();
				}
				else
				{
					animation_controller.RunAnim();
				}
			}
		}
	}
}
