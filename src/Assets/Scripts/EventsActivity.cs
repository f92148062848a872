using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Singleton activity that runs missions in a loop: load, pick one at random, count down, clean up,
/// wait, repeat.
/// </summary>
public class EventsActivity : Activity {
	protected static EventsActivity _instance;

	public MainGUI Main_GUI;
	public EventGUI Event_GUI;
	public MailboxesController Mailboxes_controller;
	public FireFocusController FireFocus_controller;
	public ShopController Shop_controller;
	public PNJController PNJ_controller;

	public List<GameEvent> current_events = new List<GameEvent>();
	private Text countdown_text;
	private float wait_time_between_events = 5.0f;
	private float current_time ;
	
	public static EventsActivity getInstance(){
		if(_instance == null) {
			 // Created lazily on a new GameObject, then registered with the ActivityManager and
			 // its exception list.
			 _instance = new GameObject("EventsActivity").gameObject.AddComponent<EventsActivity>();
			ActivityManager.getInstance().register(_instance);
			Activity.moveToActivitiesGroup(_instance);
			ActivityManager.getInstance().addActivityToExceptionList(_instance);
		}
		
		return _instance;
	}
	
	public override bool init(){
		// Calling init again while open does nothing. The event loop starts only once tutorial3 is
		// done.
		if(_state == State.OPENED || _state == State.OPENING){
			return true;
		}
		
		setState = State.OPENED;	
		//Activamos el sistema de eventos cuando hayamos pasado el tutorial, para que no nos aparezca nigún evento
		if(AppPlayerPrefs.getValue("tutorial3", AppPlayerPrefs.PARAM_TYPE.BOOL) == "1"){
			StartCoroutine(EventsSecuenceWait());	
		}
		return true;
	}
	
	public override bool finish(){
		if(_state == State.CLOSED || _state == State.CLOSING){
			return true;
		}
		
		setState = State.CLOSED;
		return true;
	}
	
	public void EventsSecuence(){
		if(current_events.Count == 0)loadEvents();
		
		// Slot 0 always holds the active event, because CountDown, successEvent and showMissionGUI
		// all read current_events[0]. A random pick is swapped into slot 0, and nothing happens
		// while slot 0 is already IN_PROGRESS.
		if(current_events[0].state == GameEvent.EVENT_STATE.NOT_STARTED){
			//Ponemos un evento al principio de la lista y el [0] queda guardado
			int id = UnityEngine.Random.Range(0,current_events.Count);
			GameEvent aux = current_events[id];
			current_events[id] = current_events[0];
			current_events[0] = aux;
			
			initEvent(current_events[0]);
			current_events[0].state = GameEvent.EVENT_STATE.IN_PROGRESS;
			Debug.Log("Ini event "+current_events[0].type);
			
			hideElementsForEvent();
		}
	}
	
	//Esperamos un tiempo a que complete las misiones pasadas
	IEnumerator EventsSecuenceWait(){
		// Polls every 15 s until at least one event is loaded. Loading is skipped while a race is
		// open and the tutorial step is 5.
		while(current_events.Count == 0){
			yield return new WaitForSeconds(15.0f);	
			if(RaceActivity.getInstance().state == State.CLOSED || HelperActivity.getInstance().current_tutorial != 5){	
					loadEvents();	
			}
		}
		
		// The start button is shown only outside the HIGHT camera mode. After tutorial4, with
		// fewer than 600 coins, the ads GUI opens on a 1-in-6 roll (Range(0,6) returns 0 to 5).
		if(CameraUtilsActivity.getInstance().camera_mover.camera_mode != TouchCameraMover.CAM_MODE.HIGHT){
			//Tenemos que mostrarselo al jugador
			Main_GUI.start_mission_btn.SetActive(true);
			
			//Con tal de que en todo momento el jugador llegue a tener como mínimo unos 600 de money
			if(AppPlayerPrefs.getValue("tutorial4", AppPlayerPrefs.PARAM_TYPE.BOOL) == "1" && Random.Range(0,6)==0 && Soomla.Store.StoreInventory.GetItemBalance("Coins")<600 ){
					//Obtenemos la referencia del gui de ads
					GameObject.Find("/Main").GetComponent<AdsManager>().ShowGUI();
			}

		}
	}
	
	IEnumerator CountDown(float _time){
		Main_GUI.showCountDown();	
		current_time = _time;
		// The timer drops by 1 once per second. With _time 120 it shows 2:00, 1:59 … 0:01 and
		// exits after about 120 s, or earlier if successEvent sets it to 0.
		while (current_time > 0) {
			countdown_text.text = FloatToTime.FloatToTimeConversion( current_time, "#0:00" ); //Convertim el float en una string en format mm:ss
			current_time--; //Restem un 1 al timer
			yield return new WaitForSeconds(1); //Timer en segons
		}
		
		//Mostrem la finestra de missió no completada
		if(current_events[0].success == false){
			// This cleanup runs only for a failed event, and each type tears down the system
			// initEvent started for it.
			Event_GUI.showFailGUI();
			
			if(current_events[0].type == GameEvent.EVENT_TYPE.MAIL){
				Mailboxes_controller.endEventMailBoxes();
			}
			else if(current_events[0].type == GameEvent.EVENT_TYPE.FIRE){
				FireFocus_controller.FireDestroyed(-1);
			}
			else if(current_events[0].type == GameEvent.EVENT_TYPE.THIEF || current_events[0].type == GameEvent.EVENT_TYPE.INJURED){
				PNJ_controller.endEvent(current_events[0].type);
			}
			else if(current_events[0].type == GameEvent.EVENT_TYPE.EARTHQUAKE){
				EarthQuakeActivity.getInstance().finish();
			}
			else if(current_events[0].type == GameEvent.EVENT_TYPE.MERCHANT || current_events[0].type == GameEvent.EVENT_TYPE.BROKEN_CAR){
				// Clears the collision_hooks bit that initEvent set, then copies the mask into
				// oldMask so the camera mover keeps the same mask.
				Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("collision_hooks"));
				CameraUtilsActivity.getInstance().camera_mover.oldMask = Camera.main.cullingMask;
			}
		}
		
		// EPIDEMY is ended whether or not it succeeded.
		if(current_events[0].type == GameEvent.EVENT_TYPE.EPIDEMY){
				PNJ_controller.endEvent(current_events[0].type);
		} 
		
		Main_GUI.hideCoundDown();
		CompassActivity.getInstance().hideCompass();
		// Only the finished event is dropped. The rest of the batch stays queued, and loadEvents
		// runs again only once the list is empty.
		current_events.Remove(current_events[0]);
		restoreElementsAfterEvent();
		
		//Cambiamos la musica
		SoundManagerActivity.getInstance().StopAllMusic();
		SoundManagerActivity.getInstance().PlayMusic(SoundManagerActivity.ambience,2,true,0.6f);
		
		//Esperamos unos segundos para que el jugador se pueda recuperar un poco
		yield return new WaitForSeconds(wait_time_between_events);
		// Starts the next cycle after wait_time_between_events, 5 s by default.
		StartCoroutine(EventsSecuenceWait());	
	}
	
	
	//Para que no pueda colocar nada en ningún sitio que no toque
	private void hideElementsForEvent(){
		UrbanActivity.getInstance().improves_GUI.hideImprovesButtons();
	}
	
	private void restoreElementsAfterEvent(){
		UrbanActivity.getInstance().improves_GUI.showImprovesButtons();
	}
		
	//Inicializamos los sistemas de misiones
	public void initEvent(GameEvent _event){
		if(_event.type == GameEvent.EVENT_TYPE.MAIL){	
			Mailboxes_controller.init();
		}
		else if(_event.type == GameEvent.EVENT_TYPE.THIEF){			
			PNJ_controller.init(GameEvent.EVENT_TYPE.THIEF);
		}
		else if(_event.type == GameEvent.EVENT_TYPE.INJURED){
			PNJ_controller.init(GameEvent.EVENT_TYPE.INJURED);
		}
		else if(_event.type == GameEvent.EVENT_TYPE.FIRE){				
			FireFocus_controller.init();
		}
		else if(_event.type == GameEvent.EVENT_TYPE.BROKEN_CAR){	
			PNJ_controller.init(GameEvent.EVENT_TYPE.BROKEN_CAR);
			
			//Activamos la culling mask de la camara para que detecte los objetos necesarios en esta misiones
			Camera.main.cullingMask |= 1 << LayerMask.NameToLayer("collision_hooks"); 
			//Guardamos la culling mask porque hemos cambiado una posición y si un momento nos cambia la culling mask y no tenemos guardada la anterior, nos la bloquea
			CameraUtilsActivity.getInstance().camera_mover.oldMask = Camera.main.cullingMask;
		}
		else if(_event.type == GameEvent.EVENT_TYPE.EPIDEMY){	
			PNJ_controller.init(GameEvent.EVENT_TYPE.EPIDEMY);
		}
		else if(_event.type == GameEvent.EVENT_TYPE.EARTHQUAKE){	
			EarthQuakeActivity.getInstance().init();
		}
		else if(_event.type == GameEvent.EVENT_TYPE.MERCHANT){	
			//Indicamos el controlador de los items del shop
			Shop_controller = GameObject.Find("/Scenario/Shop1").GetComponent<ShopController>();
			Shop_controller.EmptyShopItems();
			// When called from EventsSecuence, slot 0 already holds _event because the swap runs
			// first.
			Event_GUI.showMissionGUI(current_events[0]);
			
			//Activamos la flecha para que el jugador sepa donde está (si no hemos pasado el tutorial)
			if(AppPlayerPrefs.getValue("tutorial4", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0"){
				HelperActivity.getInstance().startMission();
			}
			//Activamos siempre la ruta al llegar a la tienda para que el jugador no se pierda
			if(AppPlayerPrefs.getValue("tutorial4", AppPlayerPrefs.PARAM_TYPE.BOOL) == "1"){
				CompassActivity.getInstance().useCompass(UrbanActivity.getInstance().getVehicle("Van").vehicle_GO_reference,false);
			}
		}
	}
		

	
	public void startNewEvent(GameEvent _event){
		Debug.Log("Start event "+_event.type);
		// The countdown runs for the event's own time, and its end triggers the cleanup and the
		// next cycle.
		StartCoroutine(CountDown(_event.time));
		SoundManagerActivity.getInstance().PlayMusic(SoundManagerActivity.mission,0,false,1);
	}
	
	public void successEvent(){
		// A success counts only while the countdown is still running. Zeroing current_time ends
		// the CountDown loop within about a second and makes repeat calls do nothing.
		if(current_time!=0){
			current_events[0].success = true;
			current_time = 0;
			Debug.Log("Sucess!");
			//Mostramos la finestra de exito con recompensas	
			Event_GUI.showRewardGUI(current_events[0].rewards);
		}
	}


	
	//Muestra la ventana de la misión
	public void showMissionGUI(){
		Event_GUI.showMissionGUI(current_events[0]);
	}
	
	//Esta funcion carga los eventos posibles en funcion de las superbuildings compradas
	private void loadEvents(){
		// The list is rebuilt from scratch, with one event for each unlocked building, vehicle or
		// improvement.
		current_events.Clear();
		
		GameEvent new_event;
		float mission_time = 120;

		// The mail event needs more than one available mailbox.
		if(UrbanActivity.getInstance().getSpecialBuilding(104).enabled == 1 && Mailboxes_controller.available_mailboxes.Count>1){
			List<Reward> _rewards = new List<Reward>();
			Reward new_reward = new Reward(Reward.REWARD_TYPE.MONEY,25);
			_rewards.Add(new_reward);
			new_reward = new Reward(Reward.REWARD_TYPE.APPEAL,20);
			_rewards.Add(new_reward);
			new_event = new GameEvent(GameEvent.EVENT_TYPE.MAIL,mission_time,_rewards,GameEvent.EVENT_LEVEL.EASY, Language.Get("mission_mail","Missions"));
			current_events.Add(new_event);
		}
		
		if(UrbanActivity.getInstance().getSpecialBuilding(103).enabled == 1){
			List<Reward> _rewards = new List<Reward>();
			Reward new_reward = new Reward(Reward.REWARD_TYPE.MONEY,25);
			_rewards.Add(new_reward);
			new_reward = new Reward(Reward.REWARD_TYPE.APPEAL,20);
			_rewards.Add(new_reward);
			new_event = new GameEvent(GameEvent.EVENT_TYPE.THIEF,mission_time,_rewards,GameEvent.EVENT_LEVEL.EASY, Language.Get("mission_thief","Missions"));
			current_events.Add(new_event);
		}
		
		if(UrbanActivity.getInstance().getSpecialBuilding(102).enabled == 1){
			List<Reward> _rewards = new List<Reward>();
			Reward new_reward = new Reward(Reward.REWARD_TYPE.MONEY,25);
			_rewards.Add(new_reward);
			new_reward = new Reward(Reward.REWARD_TYPE.APPEAL,20);
			_rewards.Add(new_reward);
			new_event = new GameEvent(GameEvent.EVENT_TYPE.INJURED,mission_time,_rewards,GameEvent.EVENT_LEVEL.EASY, Language.Get("mission_injured","Missions"));
			current_events.Add(new_event);
			// INJURED and EPIDEMY share the same reward list object.
			new_event = new GameEvent(GameEvent.EVENT_TYPE.EPIDEMY,mission_time,_rewards,GameEvent.EVENT_LEVEL.EASY, Language.Get("mission_epidemy","Missions"));
			current_events.Add(new_event);
	
		}
		
		if(UrbanActivity.getInstance().getVehicle("Firetruck").enabled ==1 ){
			List<Reward> _rewards = new List<Reward>();
			Reward new_reward = new Reward(Reward.REWARD_TYPE.MONEY,25);
			_rewards.Add(new_reward);
			new_reward = new Reward(Reward.REWARD_TYPE.APPEAL,20);
			_rewards.Add(new_reward);
			new_event = new GameEvent(GameEvent.EVENT_TYPE.FIRE,mission_time,_rewards,GameEvent.EVENT_LEVEL.EASY, Language.Get("mission_fire","Missions"));
			current_events.Add(new_event);
		}
		
		// The stored population must be strictly above Params.population_for_car, and it has to
		// parse as an int.
		if(UrbanActivity.getInstance().getVehicle("Van").enabled ==1 && UrbanActivity.getInstance().getSpecialBuilding(101).enabled == 1 && int.Parse(AppPlayerPrefs.getValue("population",AppPlayerPrefs.PARAM_TYPE.INT)) > Params.population_for_car ){
			List<Reward> _rewards = new List<Reward>();
			Reward new_reward = new Reward(Reward.REWARD_TYPE.MONEY,25);
			_rewards.Add(new_reward);
			new_reward = new Reward(Reward.REWARD_TYPE.APPEAL,20);
			_rewards.Add(new_reward);
			new_event = new GameEvent(GameEvent.EVENT_TYPE.BROKEN_CAR,mission_time,_rewards,GameEvent.EVENT_LEVEL.EASY, Language.Get("mission_broken_car","Missions"));
			current_events.Add(new_event);
		}
		
		//Earth Quake mission
		if(AppPlayerPrefs.getValue("tutorial4", AppPlayerPrefs.PARAM_TYPE.BOOL) == "1" && UrbanActivity.getInstance().getOtherImproves("Water system").enabled == 1 && UrbanActivity.getInstance().getOtherImproves("Electric system").enabled == 1){	
			List<Reward> _rewards = new List<Reward>();
			Reward new_reward = new Reward(Reward.REWARD_TYPE.MONEY,25);
			_rewards.Add(new_reward);
			new_reward = new Reward(Reward.REWARD_TYPE.APPEAL,20);
			_rewards.Add(new_reward);
			new_event = new GameEvent(GameEvent.EVENT_TYPE.EARTHQUAKE,mission_time,_rewards,GameEvent.EVENT_LEVEL.EASY, Language.Get("mission_earthquake","Missions"));
			current_events.Add(new_event);
		}
		
		//Popup para la búsqueda de dinero cuando el jugador se queda sin dinero
		if(AppPlayerPrefs.getValue("tutorial3", AppPlayerPrefs.PARAM_TYPE.BOOL) == "1"){	
			List<Reward> _rewards = new List<Reward>();
			Reward new_reward = new Reward(Reward.REWARD_TYPE.MONEY,25);
			_rewards.Add(new_reward);
			new_reward = new Reward(Reward.REWARD_TYPE.APPEAL,20);
			_rewards.Add(new_reward);
			float time_mission = mission_time;
			if(AppPlayerPrefs.getValue("tutorial4", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0"){
				// Before tutorial4 is done, the merchant event lasts 600 s instead of the usual
				// 120 s.
				time_mission = 600f;
			}
			new_event = new GameEvent(GameEvent.EVENT_TYPE.MERCHANT,time_mission,_rewards,GameEvent.EVENT_LEVEL.EASY, Language.Get("mission_merchant","Missions"));
			current_events.Add(new_event);
		}

		
	}
	
	
		
	//Encuentra los GameObjects y pilla sus scripts asociados
	void Awake () {
		// These absolute scene paths must exist when this component wakes. Otherwise GetComponent
		// is called on null and throws.
		Main_GUI = GameObject.Find("/Canvas/MainGUI").GetComponent<MainGUI>();
		Event_GUI = GameObject.Find("/Canvas/EventGUI").GetComponent<EventGUI>();
		countdown_text = Main_GUI.countdown_text.GetComponent<Text>();

		Mailboxes_controller = GameObject.Find("/Mailboxes").GetComponent<MailboxesController>();
		FireFocus_controller = GameObject.Find("/Fire_focus").GetComponent<FireFocusController>();	
		PNJ_controller = GameObject.Find("/PNJs").GetComponent<PNJController>();

	}
}
