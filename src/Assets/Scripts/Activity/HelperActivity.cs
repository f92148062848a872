/*
 * Runs five scripted tutorials as step machines, each driven by its own nextMessage method that
 * picks what to show from the shared step counter and then advances it. Start reads the saved
 * tutorial flags and launches the first one that is unfinished. After that, the dialog button
 * listener, polling coroutines, the light repair event, and the nextPoint and nextCarPoint
 * triggers all call back into the active tutorial's nextMessage method. When tutorials 1, 2 and 3
 * end, each records its flag and starts the next tutorial at once; tutorials 4 and 5 end without
 * starting another. The single instance is created on demand and registered with the activity
 * manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HelperActivity : Activity
{
    /// <summary>
    /// Holds the lazily created singleton; getInstance fills it on first use.
    /// </summary>
    protected static HelperActivity _instance;

    public HelperGUI Helper_GUI;

    public GameObject Workerman;
	public GameObject Van;
	public GameObject Chefwoman;
    public GameObject second_house;
    /// <summary>
    /// Set at step 1 of tutorial 5 and read at steps 2 and 7, so it is null until that tutorial has
    /// run its first step.
    /// </summary>
    CitizienController Hungry_citizien;
    /// <summary>
    /// Looked up in Tutorial2. Step 9 of tutorial 2 uses it to unsubscribe from OnRepair and to
    /// break objects again.
    /// </summary>
    BrittleObjectsController lights_controller;
    BrittleObjectsController hydrants_controller;
    Camera ui_cam;

    /// <summary>
    /// Holds the number of the tutorial in progress and is set back to 0 by each tutorial's final
    /// step.
    /// </summary>
    public int current_tutorial;
    /// <summary>
    /// Step counter shared by every tutorial. Each Tutorial method resets it to 1, and tutorials 2
    /// to 5 read it before incrementing.
    /// </summary>
    public int step = 1;
    /// <summary>
    /// Counts progress for nextPoint. It starts at 1 and is never reset, so the first call moves it
    /// to 2.
    /// </summary>
    int point = 1;
    /// <summary>
    /// Counts progress for nextCarPoint. It starts at 1 and is never reset.
    /// </summary>
    int car_point = 1; 


    #region singleton
    /// <summary>
    /// Builds a new GameObject carrying this component, registers it with ActivityManager, moves it
    /// into the activities group and adds it to the manager's exception list; later calls return
    /// the same instance.
    /// </summary>
    public static HelperActivity getInstance()
    {
        if (_instance == null)
        {
            _instance = new GameObject("HelperActivity").gameObject.AddComponent<HelperActivity>();
            ActivityManager.getInstance().register(_instance);
            moveToActivitiesGroup(_instance);
            ActivityManager.getInstance().addActivityToExceptionList(_instance);
        }
        return _instance;
    }
    #endregion

    #region base
    /// <summary>
    /// Only changes the state and is idempotent: if the activity is already opened or opening, it
    /// returns true unchanged. Tutorials are launched from Start, not from here.
    /// </summary>
    public override bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING) { return true; }

        setState = State.OPENED;

        return true;
    }

    /// <summary>
    /// Mirrors init: if the activity is already closed or closing, it returns true without touching
    /// the state.
    /// </summary>
    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING) { return true; }

        setState = State.CLOSED;

        return true;
    }
    #endregion

    /// <summary>
    /// Resolves the helper GUI, worker and UI camera by absolute hierarchy paths. Start and every
    /// tutorial step rely on these three references.
    /// </summary>
    void Awake()
    {
        Helper_GUI = GameObject.Find("/Canvas/HelperGUI").GetComponent<HelperGUI>();
        Workerman = GameObject.Find("/Agents/Workerman");
        ui_cam = GameObject.Find("/UICamera").GetComponent<Camera>();
    }

    /// <summary>
    /// The saved flags are checked in order, and "0" marks a tutorial as not yet done, so at most
    /// one tutorial starts here. Tutorial 5 also needs special building 3 to be enabled; otherwise
    /// nothing starts.
    /// </summary>
    void Start()
    {
        //Lanzar tutorial1
        if (AppPlayerPrefs.getValue("tutorial1", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0")
        {
            // Only tutorial 1 hides the main GUI and shows the helper up front; the others show
            // the helper from their own steps.
            EventsActivity.getInstance().Main_GUI.hide();
            Helper_GUI.show();
            Tutorial1();
        }
        else if (AppPlayerPrefs.getValue("tutorial2", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0")
        {
            Tutorial2();
        }
        else if(AppPlayerPrefs.getValue("tutorial3", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0")
        {
            Tutorial3();
        }
        else if (AppPlayerPrefs.getValue("tutorial4", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0")
        {
            Tutorial4();
        }
        else if (AppPlayerPrefs.getValue("tutorial5", AppPlayerPrefs.PARAM_TYPE.BOOL) == "0" && UrbanActivity.getInstance().special_buildings[3].enabled == 1)
        {
            Tutorial5();
        }
        
    }


    /// <summary>
    /// Shows a one-off character line whose dialog click only hides the GUI. Because all listeners
    /// are removed first, any tutorial's nextMessage listener stays detached until a Tutorial
    /// method adds it back.
    /// </summary>
    public void showCharacterMessage(string key, string character)
    {
        Helper_GUI.show();
        Helper_GUI.dialog1.GetComponent<Button>().onClick.RemoveAllListeners();
        Helper_GUI.dialog1.GetComponent<Button>().onClick.AddListener(() => { Helper_GUI.hide() ;});
        // The key is lowercased before the lookup in the Helper language table.
        Helper_GUI.TypeTextMessage(Language.Get(key.ToLower(), "Helper"), 1, true, character);
    }

    /// <summary>
    /// Types a help text in mode 2 with no character and unlocks the screen. It neither shows the
    /// GUI nor changes the dialog listener.
    /// </summary>
    public void showHelpMessage(string key)
    {
        Helper_GUI.TypeTextMessage(Language.Get(key.ToLower(), "Helper"), 2, true, string.Empty);
        Helper_GUI.lock_screen.SetActive(false);
    }

    #region tutorials
    /// <summary>
    /// Stopping all coroutines cancels waits left by another tutorial. The button is wired to
    /// nextMessage_tutorial1, which increments before branching, so the first click after this
    /// shows ini_tutorial2.
    /// </summary>
    void Tutorial1()
    {
        this.StopAllCoroutines();
        Helper_GUI.dialog1.GetComponent<Button>().onClick.RemoveAllListeners();
        Helper_GUI.dialog1.GetComponent<Button>().onClick.AddListener(() => { nextMessage_tutorial1(); });
        step = 1;
        Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial1", "Helper"), 1, true, string.Empty);
        current_tutorial = 1;
    }

    /// <summary>
    /// Breaks light 7, points the compass at Streetlight7, shows the start collider and a marker
    /// arrow, and pushes the helper GUI 7 places down among its siblings. Step 1 is not shown here;
    /// it runs on the first later call to nextMessage_tutorial2.
    /// </summary>
    void Tutorial2()
    {
        this.StopAllCoroutines();
        lights_controller = GameObject.Find("/Scenario/Electric system/Lights/").GetComponent<BrittleObjectsController>();
        hydrants_controller = GameObject.Find("/Scenario/Water system/").GetComponent<BrittleObjectsController>();
        Helper_GUI.dialog1.GetComponent<Button>().onClick.RemoveAllListeners();
        Helper_GUI.dialog1.GetComponent<Button>().onClick.AddListener(() => { nextMessage_tutorial2(); });
        step = 1;
        lights_controller.BreakObject(7);
        CompassActivity.getInstance().useCompass(GameObject.Find("/Scenario/Electric system/Lights/Streetlight7"), false);

        // In the HIGHT camera mode the compass object is hidden straight after useCompass set it
        // up.
        if (CameraUtilsActivity.getInstance().camera_mover.camera_mode == TouchCameraMover.CAM_MODE.HIGHT)
        {
            CompassActivity.getInstance().compass_GO.SetActive(false);
        }
        Helper_GUI.Tutorial2_start_collider.SetActive(true);
        Helper_GUI.show();
        Helper_GUI.lock_screen.SetActive(false);
        Helper_GUI.character_image.SetActive(false);
        Helper_GUI.StreetLight_point.SetActive(true);
        Helper_GUI.pointArrowTo(Helper_GUI.StreetLight_point,new Vector2(50,70),null, false);
        // Step 1 of tutorial 2 applies the matching +7 shift, which puts the GUI back at its
        // earlier sibling index.
        MoveInHierarchy(Helper_GUI.gameObject, -7);


        // Repairing a light also advances the shared step. Step 9 removes this handler again.
        lights_controller.OnRepair += nextMessage_tutorial2;
        
        current_tutorial = 2;
    }

    /// <summary>
    /// If the Van is already enabled, the wait for coins is skipped and the tutorial jumps straight
    /// to step 6. Otherwise step 1 waits in WaitForTutorial3.
    /// </summary>
    void Tutorial3()
    {
        this.StopAllCoroutines();

        Helper_GUI.dialog1.GetComponent<Button>().onClick.RemoveAllListeners();
        Helper_GUI.dialog1.GetComponent<Button>().onClick.AddListener(() => { nextMessage_tutorial3(); });
        step = 1;
        if (UrbanActivity.getInstance().getVehicle("Van").enabled == 1)
        {
            step = 6;
            Helper_GUI.show();
            Helper_GUI.lock_screen.SetActive(false);
            nextMessage_tutorial3();
        }
        else
        StartCoroutine(WaitForTutorial3());
        current_tutorial = 3;
    }

    /// <summary>
    /// Step 1 is delayed by WaitForTutorial4, which first opens shop 1.
    /// </summary>
    void Tutorial4()
    {
        this.StopAllCoroutines();

        Helper_GUI.dialog1.GetComponent<Button>().onClick.RemoveAllListeners();
        Helper_GUI.dialog1.GetComponent<Button>().onClick.AddListener(() => { nextMessage_tutorial4(); });
        step = 1;
        StartCoroutine(WaitForTutorial4());
        current_tutorial = 4;
    }

    /// <summary>
    /// Public so it can be started outside Start; unlike the others, it runs step 1 at once.
    /// </summary>
    public void Tutorial5()
    {
        this.StopAllCoroutines();

        Helper_GUI.dialog1.GetComponent<Button>().onClick.RemoveAllListeners();
        Helper_GUI.dialog1.GetComponent<Button>().onClick.AddListener(() => { nextMessage_tutorial5(); });
        step = 1;
        nextMessage_tutorial5();
        current_tutorial = 5;
    }
    #endregion

    /// <summary>
    /// Each branch types "restaurant_tutorial" plus the current step, and step is incremented
    /// afterwards. Steps 3, 5 and 7 point the arrow at a target instead of only showing text, and
    /// steps above 9 can't be reached because step 9 returns without incrementing.
    /// </summary>
    public void nextMessage_tutorial5()
    {
            if (step == 1)
            {
                // Caches the citizen and the chef here, because steps 2, 3, 5 and 7 use them
                // without looking them up again.
                Hungry_citizien = GameObject.Find("/PNJs/Citizien 1").GetComponent<CitizienController>();
                Chefwoman = GameObject.Find("/Agents/Chefwoman");
                Helper_GUI.show();
                CameraUtilsActivity.getInstance().camera_mover.AimCameraTo(Chefwoman.transform.position);
                Helper_GUI.TypeTextMessage(Language.Get("restaurant_tutorial" + step, "Helper"), 1, true, "Chefwoman");
            }
            else if (step == 2)
            {
                Helper_GUI.TypeTextMessage(Language.Get("restaurant_tutorial" + step, "Helper"), 1, true, "Chefwoman");
                GameObject.Find("/Scenario/Shop1").GetComponent<ShopController>().restoreTutorialItems();
                Hungry_citizien.gameObject.SetActive(true);
                Hungry_citizien.forceHungryState();
                CameraUtilsActivity.getInstance().camera_mover.AimCameraTo(Hungry_citizien.gameObject.transform.position);
                // Only a balance below 12 triggers the bonus. For example, a balance of 5 leads to
                // increaseStat being called with 12, while a balance of exactly 12 gets nothing.
                if (Soomla.Store.StoreInventory.GetItemBalance("Coins") < 12)
                {
                    EventsActivity.getInstance().Main_GUI.increaseStat("coins", 12,0);
                }
            }
            else if (step == 3)
            {
                Helper_GUI.lock_screen.SetActive(false);
                Helper_GUI.TypeTextMessage(Language.Get("restaurant_tutorial" + step, "Helper"), 1, false, "Chefwoman");
                CameraUtilsActivity.getInstance().camera_mover.AimCameraTo(Chefwoman.transform.position);
                Helper_GUI.arrow.SetActive(true);
                Helper_GUI.pointArrowTo(Chefwoman,new Vector2(42,120),null, false);
                // The coroutine only moves the arrow to the shop once the chef is selected; it
                // doesn't advance step.
                StartCoroutine(WaitChefSelection());
            }
            else if (step == 4)
            {
                Helper_GUI.TypeTextMessage(Language.Get("restaurant_tutorial" + step, "Helper"), 2, true, "");
                Helper_GUI.arrow.SetActive(false);
            }
            else if (step == 5)
            {
                Helper_GUI.TypeTextMessage(Language.Get("restaurant_tutorial" + step, "Helper"), 1, false, "Chefwoman");
                Helper_GUI.arrow.SetActive(true);
                Helper_GUI.pointArrowTo(UrbanActivity.getInstance().special_buildings[3].building_GO_reference, new Vector2(42, 120), null, false);
                CompassActivity.getInstance().useCompass(UrbanActivity.getInstance().special_buildings[3].building_GO_reference, false);
                
            }
            else if (step == 6)
            {
                Helper_GUI.TypeTextMessage(Language.Get("restaurant_tutorial" + step, "Helper"), 2, true, "");
                Helper_GUI.arrow.SetActive(false);
            }
            else if (step == 7) //Coger clientes
            {

                Helper_GUI.TypeTextMessage(Language.Get("restaurant_tutorial" + step, "Helper"), 1, false, "Chefwoman");
                Helper_GUI.arrow.SetActive(true);
                Helper_GUI.pointArrowTo(Hungry_citizien.gameObject, new Vector2(42, 120), null, false);
                CompassActivity.getInstance().useCompass(Hungry_citizien.gameObject, false);
            }
            else if (step == 8)
            {
                Helper_GUI.lock_screen.SetActive(true);
                Helper_GUI.TypeTextMessage(Language.Get("restaurant_tutorial" + step, "Helper"), 1, true, "Chefwoman");
                Helper_GUI.arrow.SetActive(false);
                CompassActivity.getInstance().hideCompass();
            }
            else if (step == 9)
            {
                // Final step: clears the running tutorial, saves the flag, enables chef entries
                // and reports completion. step stays at 9, so a further call repeats this branch.
                current_tutorial = 0;
                Helper_GUI.hide();
                AppPlayerPrefs.recordValue("tutorial5", "1", AppPlayerPrefs.PARAM_TYPE.BOOL);
                Chefwoman.GetComponent<ChefController>().enableEntries();
                Analytics.GetInstance().SendEvent("Tutorial Ended", "tutorial 5");
                GameObject.Find("/Main").GetComponent<WebServices>().sendWebService(WebServices.WS_TYPE.TUTORIAL, 5);
                return;
            }
            else
            {
                Helper_GUI.TypeTextMessage(Language.Get("restaurant_tutorial" + step, "Helper"), 1, true, "Chefwoman");
            }
            step++;
    }

    /// <summary>
    /// Steps 3 and 6 have no branch of their own and fall through to the plain message. Step 7 ends
    /// the tutorial without incrementing.
    /// </summary>
    public void nextMessage_tutorial4()
    {
        if (step == 1)
        {
            Helper_GUI.show();
            Helper_GUI.TypeTextMessage(Language.Get("mission_tutorial" + step, "Helper"), 1, true, "");
        }
        else if (step == 2)
        {
            Helper_GUI.show();
            Helper_GUI.TypeTextMessage(Language.Get("mission_tutorial" + step, "Helper"), 1, true, "cashier");
        }
        else if (step == 4)
        {
            Helper_GUI.lock_screen.SetActive(false);
            Helper_GUI.TypeTextMessage(Language.Get("mission_tutorial" + step, "Helper"), 2, true, "");
            // The UI camera is passed because the start-mission button lives on the UI canvas
            // rather than in the world.
            Helper_GUI.pointArrowTo(EventsActivity.getInstance().Main_GUI.start_mission_btn, new Vector2(10, 55), ui_cam, true);
        }
        else if (step == 5)
        {
            Helper_GUI.lock_screen.SetActive(true);
            Helper_GUI.TypeTextMessage(Language.Get("mission_tutorial" + step, "Helper"), 1, true, "");
        }
        else if (step == 7)
        {
            current_tutorial = 0;
            Helper_GUI.hide();
            // Completing this tutorial is what re-shows the add-coins button.
            EventsActivity.getInstance().Main_GUI.add_coins_btn.SetActive(true);
            AppPlayerPrefs.recordValue("tutorial4", "1", AppPlayerPrefs.PARAM_TYPE.BOOL);
            Analytics.GetInstance().SendEvent("Tutorial Ended", "tutorial 4");
            GameObject.Find("/Main").GetComponent<WebServices>().sendWebService(WebServices.WS_TYPE.TUTORIAL, 4);
            return;
        }
        else
        {
            Helper_GUI.TypeTextMessage(Language.Get("mission_tutorial" + step, "Helper"), 1, true, "");
        }
        
        step++;
    }

    /// <summary>
    /// Steps 2 and 5 use the default message. Step 6 is also the entry point when Tutorial3 finds
    /// the Van already enabled, and step 7 hands control to nextCarPoint, which calls back here for
    /// step 8.
    /// </summary>
    public void nextMessage_tutorial3()
    {
        if (step == 1)
        {
            Helper_GUI.show();
            Helper_GUI.TypeTextMessage(Language.Get("vehicle_tutorial" + step, "Helper"), 1, true, "");
            GameObject.Find("/Scenario").GetComponent<ScenarioGOaccess>().charge.SetActive(false);
        }
        else if (step == 3)
        {
            Helper_GUI.lock_screen.SetActive(false);
            Helper_GUI.TypeTextMessage(Language.Get("vehicle_tutorial" + step, "Helper"), 1, false, "");
            Helper_GUI.pointArrowTo(EventsActivity.getInstance().Main_GUI.urban_GUI.improves_button.gameObject, new Vector2(10, 50), ui_cam, false);
        }
        else if (step == 4)
        {
            Helper_GUI.lock_screen.SetActive(true);
            Helper_GUI.arrow.SetActive(false);
            Helper_GUI.TypeTextMessage(Language.Get("vehicle_tutorial" + step, "Helper"), 1, true, "");
        }
        else if (step == 6)
        {
            GameObject.Find("/Scenario").GetComponent<ScenarioGOaccess>().charge.SetActive(false);
            Helper_GUI.lock_screen.SetActive(false);
            Van = GameObject.Find("/Vehicles/Van");
            CameraUtilsActivity.getInstance().camera_mover.AimCameraTo(Workerman.transform.position);
            Helper_GUI.pointArrowTo(Workerman, new Vector2(42, 120), null, false);
            Helper_GUI.TypeTextMessage(Language.Get("vehicle_tutorial" + step, "Helper"), 2, true, "");
            // Waits for any selection before pointing at the Van; it doesn't advance step, so step
            // 7 comes from the next dialog click.
            StartCoroutine(WaitCharacterSelection_car());
        }
        else if (step == 7)
        {
            // The character button stays disabled while the car points are visited and is
            // re-enabled at step 8.
            CameraUtilsActivity.getInstance().camera_hit.character_GUI.character_button.enabled = false;
            Helper_GUI.TypeTextMessage(Language.Get("vehicle_tutorial" + step, "Helper"), 2, true, "");
            Helper_GUI.car_point1.SetActive(true);
            Helper_GUI.pointArrowTo(Helper_GUI.car_point1,new Vector2(50,70),null,false);
            CompassActivity.getInstance().useCompass(Helper_GUI.car_point1, true);
        }
        else if (step == 8)
        {
            CameraUtilsActivity.getInstance().camera_hit.character_GUI.character_button.enabled = true;
            Helper_GUI.TypeTextMessage(Language.Get("vehicle_tutorial" + step, "Helper"), 2, true, "");
            Helper_GUI.pointArrowTo(Van, new Vector2(50, 70), null, false);
        }
        else if (step == 9)
        {
            Helper_GUI.lock_screen.SetActive(true);
            Helper_GUI.arrow.SetActive(false);
            Helper_GUI.lock_screen.SetActive(true);
            Helper_GUI.TypeTextMessage(Language.Get("vehicle_tutorial" + step, "Helper"), 1, true, "");
        }
        else if (step == 10)
        {
            current_tutorial = 0;
            Helper_GUI.hide();
            AppPlayerPrefs.recordValue("tutorial3", "1", AppPlayerPrefs.PARAM_TYPE.BOOL);
            Analytics.GetInstance().SendEvent("Tutorial Ended", "tutorial 3");
            // Closes EventsActivity and then opens it again, in that order, before tutorial 4
            // begins.
            EventsActivity.getInstance().finish();
            EventsActivity.getInstance().init();
            GameObject.Find("/Main").GetComponent<WebServices>().sendWebService(WebServices.WS_TYPE.TUTORIAL, 3);
            // Tutorial4 resets step to 1 and rewires the button, so the return below keeps step++
            // from touching tutorial 4's counter.
            Tutorial4();
            return;
        }
        else
        {
            Helper_GUI.TypeTextMessage(Language.Get("vehicle_tutorial" + step, "Helper"), 1, true, "");
        }
        
        step++;

    }

    /// <summary>
    /// Advanced by dialog clicks and by every light repair through OnRepair. Steps 2, 7 and 8 use
    /// the default message, and step 9 ends the tutorial and starts tutorial 3.
    /// </summary>
    public void nextMessage_tutorial2()
    {
        if (step == 1) //mensaje inicial
        {
            SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.tutorial_point);
            Helper_GUI.show();
            Helper_GUI.TypeTextMessage(Language.Get("objects_tutorial" + step, "Helper"), 1, true, "");
            
            Helper_GUI.Tutorial2_start_collider.SetActive(false);
            CameraUtilsActivity.getInstance().camera_hit.character_GUI.b_blocked = true;
            Helper_GUI.StreetLight_point.SetActive(false);
            Helper_GUI.arrow.SetActive(false);
            // Undoes the -7 sibling shift made in Tutorial2.
            MoveInHierarchy(Helper_GUI.gameObject, 7);
        }
        else if (step == 3) //Señalar el menu de herramientas (siguiente parte del tutorial)
        {
            CompassActivity.getInstance().useCompass(GameObject.Find("/Scenario/Electric system/Lights/Streetlight7"),true);
            Helper_GUI.lock_screen.SetActive(false);
            // The worker's collider and the character button are disabled while the tools menu is
            // shown; step 5 turns the collider back on.
            Workerman.GetComponent<BoxCollider>().enabled = false;
            CameraUtilsActivity.getInstance().camera_hit.character_GUI.character_button.enabled = false;
            CameraUtilsActivity.getInstance().camera_hit.character_GUI.character_objects.SetActive(true);
            // Empty hands are selected so the player must pick a tool from the menu the arrow
            // points at.
            Workerman.GetComponent<AgentController>().ChangeSelectedObject(ObjectsActivity.getInstance().empty_hands);
            Helper_GUI.TypeTextMessage(Language.Get("objects_tutorial" + step, "Helper"), 2, true, "");
            Helper_GUI.pointArrowTo(CameraUtilsActivity.getInstance().camera_hit.character_GUI.character_objects.gameObject, new Vector2(20, 0), ui_cam, false);
        }

        else if (step == 4)
        {
            CameraUtilsActivity.getInstance().camera_hit.character_GUI.b_blocked = false;
            Helper_GUI.arrow.SetActive(false);
            Helper_GUI.TypeTextMessage(Language.Get("objects_tutorial" + step, "Helper"), 2, true, "");
        }
        else if (step == 5)
        {
            Helper_GUI.TypeTextMessage(Language.Get("objects_tutorial" + step, "Helper"), 2, true, "");
            CameraUtilsActivity.getInstance().camera_hit.character_GUI.character_button.enabled = false;
            Workerman.GetComponent<BoxCollider>().enabled = true;
        }
        else if (step == 6)
        {
            Helper_GUI.lock_screen.SetActive(true);
            Helper_GUI.TypeTextMessage(Language.Get("objects_tutorial" + step, "Helper"), 1, true, "");
        }
        else if (step == 9) //Fin tutorial
        {
            current_tutorial = 0;
            Helper_GUI.lock_screen.SetActive(false);
            // Because step is shared, a handler left attached would advance tutorial 3's counter
            // on every later repair.
            lights_controller.OnRepair -= nextMessage_tutorial2;
            Helper_GUI.hide();
            CompassActivity.getInstance().hideCompass();
            AppPlayerPrefs.recordValue("tutorial2","1",AppPlayerPrefs.PARAM_TYPE.BOOL);
            // Breaks index 0 on both the lights and the hydrants controller four times each.
            for(int i = 0; i<4;i++)
            {
                lights_controller.BreakObject(0);
                hydrants_controller.BreakObject(0);
            }
            GameObject.Find("/Main").GetComponent<WebServices>().sendWebService(WebServices.WS_TYPE.TUTORIAL, 2);
            Analytics.GetInstance().SendEvent("Tutorial Ended", "tutorial 2");
            Tutorial3();
            return;
        }
        else
        {
            Helper_GUI.TypeTextMessage(Language.Get("objects_tutorial" + step, "Helper"), 1, true, "");
        }
        step++;
    }

    /// <summary>
    /// Unlike the other tutorials, this one increments first, so step names the message being
    /// shown. Coroutines feed back into it: step 3 waits for a selection to reach step 4, nextPoint
    /// reaches step 5 after the fifth point, and step 5 waits for deselection to reach step 6.
    /// </summary>
    public void nextMessage_tutorial1()
    {
        step++;
        if (step == 3)
        {
            Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 1, false, "");
            Helper_GUI.lock_screen.SetActive(false);
            Helper_GUI.pointArrowTo(Workerman, new Vector2(42, 120), null, false);
            // Any selected object ends the wait, which then shows the first route point and moves
            // to step 4.
            StartCoroutine(WaitCharacterSelection());
        }
        else if (step == 4)
        {
            Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 2, false, "");
        }
        else if (step == 5)
        {
            Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 1, false, "");
            Helper_GUI.pointArrowTo(Workerman, new Vector2(42, 120), null, false);
            StartCoroutine(WaitCharacterUnselection());
        }
        else if (step == 6)
        {
            Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 1, false, "");
            Helper_GUI.showBuyIcons();
        }
        else if (step == 7)
        {
            Helper_GUI.lock_screen.SetActive(true);
            Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 1, true, "");
            Helper_GUI.arrow.SetActive(false);
        }
        else if (step == 8)
        {
            Helper_GUI.lock_screen.SetActive(false);
            Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 1, false, "");
            EventsActivity.getInstance().Main_GUI.urban_GUI.showImprovesButtons();
            Helper_GUI.pointArrowTo(EventsActivity.getInstance().Main_GUI.urban_GUI.improves_button.gameObject, new Vector2(10, 55), ui_cam, false);
        }
        else if (step == 9)
        {
            Helper_GUI.pointArrow2To(EventsActivity.getInstance().Main_GUI.appeal_bar.gameObject, new Vector2(0, -50), ui_cam);
            Helper_GUI.lock_screen.SetActive(true);
            Helper_GUI.arrow.SetActive(false);
            Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 1, true, "");
            EventsActivity.getInstance().Main_GUI.urban_GUI.improves_button.SetActive(false);
        }
        else if (step == 11)
        {
            Helper_GUI.arrow2.SetActive(false);
            Helper_GUI.lock_screen.SetActive(false);
            Helper_GUI.showBuyIcons();
            // The second house is found by its cloned object name, so it must already exist in the
            // scene when step 11 runs.
            second_house = GameObject.Find("/Scenario/Houses/buy_house(Clone)");
            CameraUtilsActivity.getInstance().camera_mover.AimCameraTo(second_house.transform.position);
            Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 1, false, "");
        }
        else if (step == 12)
        {
            Helper_GUI.pointArrow2To(EventsActivity.getInstance().Main_GUI.population_text.gameObject, new Vector2(0, -30), ui_cam);
            Helper_GUI.lock_screen.SetActive(true);
            Helper_GUI.arrow.SetActive(false);
            Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 1, true, "");
        }
        else if (step == 13)
        {
            Helper_GUI.arrow2.SetActive(false);
            Helper_GUI.lock_screen.SetActive(false);
            // The dialog is hidden while WaitRubbishTutorial spawns the bags; that coroutine types
            // this step's text itself.
            Helper_GUI.dialog.SetActive(false);
            StartCoroutine(WaitRubbishTutorial());
        }
        else if (step == 14)
        {
            Helper_GUI.pointArrow2To(EventsActivity.getInstance().Main_GUI.cleanning_bar.gameObject, new Vector2(0, -50), ui_cam);
            Helper_GUI.lock_screen.SetActive(true);
            // The cleaning stat is raised by 100 as the tutorial bags are cleared, and feedback is
            // played at the first bag's position.
            EventsActivity.getInstance().Main_GUI.increaseStat("cleanning", 100, 0f);
            EventsActivity.getInstance().Event_GUI.Feedback_GUI.feedbackAnim(Reward.REWARD_TYPE.CLEANING, Helper_GUI.rubbish_tutorial.transform.position, 1);
            Helper_GUI.rubbish_tutorial.SetActive(false);
            Helper_GUI.rubbish_tutorial2.SetActive(false);
            Helper_GUI.arrow.SetActive(false);
            Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 1, true, "");
        }
        else if (step == 15)
        {
            CameraUtilsActivity.getInstance().camera_hit.character_GUI.b_blocked = false;
            Helper_GUI.lock_screen.SetActive(false);
            Helper_GUI.arrow2.SetActive(false);
            Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 1, false, "");
            Helper_GUI.pointArrowTo(CameraUtilsActivity.getInstance().camera_hit.character_GUI.character_objects.gameObject, new Vector2(50, 70), ui_cam, false);
        }
        else if (step == 16)
        {
            // The trailing true differs from most arrow calls in this method, which pass false.
            Helper_GUI.pointArrowTo(GameObject.Find("/Canvas/MainGUI/collectorHouses/House2"), new Vector2(30, 40), ui_cam, true);
            Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 1, true, "");
        }
        else if (step == 17)
        {
            Helper_GUI.arrow.SetActive(false);
            Helper_GUI.lock_screen.SetActive(true);
            Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 1, true, "");
        }
        else if (step == 18)
        {
            // Final step: no return is needed because nothing follows the if-chain, and Tutorial2
            // resets step to 1.
            current_tutorial = 0;
            Helper_GUI.showBuyIcons();
            Helper_GUI.hide();
            AppPlayerPrefs.recordValue("tutorial1","1",AppPlayerPrefs.PARAM_TYPE.BOOL);
            Analytics.GetInstance().SendEvent("Tutorial Ended", "tutorial 1");
            GameObject.Find("/Main").GetComponent<WebServices>().sendWebService(WebServices.WS_TYPE.TUTORIAL, 1);
            Tutorial2();
        }
        else
        {
            Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 1, true, "");
        }
        
    }

    #region corutines


    /// <summary>
    /// Polls once per second. For example, a balance of 69 keeps waiting, while 70 or more runs
    /// step 1 of tutorial 3.
    /// </summary>
    IEnumerator WaitForTutorial3()
    {
        while(Soomla.Store.StoreInventory.GetItemBalance("Coins") < 70)
        {
            yield return new WaitForSeconds(1f);
        }
        nextMessage_tutorial3();
    }

    /// <summary>
    /// Opens shop 1 after 3 seconds and shows step 1 of tutorial 4 another 1.5 seconds later.
    /// </summary>
    IEnumerator WaitForTutorial4()
    {
        yield return new WaitForSeconds(3f);
        UrbanActivity.getInstance().openShop(1);
        yield return new WaitForSeconds(1.5f);
        nextMessage_tutorial4();
    }

    /// <summary>
    /// Checked once per frame; any selection counts, not only the worker.
    /// </summary>
    IEnumerator WaitCharacterSelection()
    {
        while (CameraUtilsActivity.getInstance().camera_hit.selected == null)
            yield return new WaitForEndOfFrame();
        Helper_GUI.pointArrowTo(Helper_GUI.Tutorial1_point1, new Vector2(50,70), null, false);
        Helper_GUI.Tutorial1_point1.SetActive(true);
        nextMessage_tutorial1();
    }

    IEnumerator WaitChefSelection()
    {
        // The null test comes first, so name is only read when something is selected.
        while (CameraUtilsActivity.getInstance().camera_hit.selected == null || CameraUtilsActivity.getInstance().camera_hit.selected.name != "Chefwoman")
            yield return new WaitForEndOfFrame();
        Helper_GUI.pointArrowTo(UrbanActivity.getInstance().shops[0], new Vector2(50, 70), null, false);
    }

    IEnumerator WaitCharacterSelection_car()
    {
        while (CameraUtilsActivity.getInstance().camera_hit.selected == null)
            yield return new WaitForEndOfFrame();
        Helper_GUI.pointArrowTo(Van, new Vector2(50, 70), null, false);
        CompassActivity.getInstance().useCompass(Van, true);
    }

    /// <summary>
    /// Waits until nothing is selected, then hides the arrow and advances tutorial 1 from step 5 to
    /// 6.
    /// </summary>
    IEnumerator WaitCharacterUnselection()
    {
        while (CameraUtilsActivity.getInstance().camera_hit.selected != null)
            yield return new WaitForEndOfFrame();
        Helper_GUI.arrow.SetActive(false);
        nextMessage_tutorial1();
    }

    /// <summary>
    /// Waits 3 seconds, spawns two rubbish bags under the two tutorial anchors at their local
    /// origin, and aims the camera at the first. Two seconds later it types the current step's text
    /// and re-enables the improves button hidden at step 9.
    /// </summary>
    IEnumerator WaitRubbishTutorial()
    {
        yield return new WaitForSeconds(3f);
        GameObject rubbish_bag = Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("Rubish_bag"));
        rubbish_bag.transform.SetParent(Helper_GUI.rubbish_tutorial.transform);
        rubbish_bag.transform.localPosition = new Vector3(0, 0, 0);
        Helper_GUI.rubbish_tutorial.SetActive(true);
        rubbish_bag.GetComponent<Rubish_bag>().showBag();
        rubbish_bag.GetComponent<Rubish_bag>().showBag();
        CameraUtilsActivity.getInstance().camera_mover.AimCameraTo(rubbish_bag.transform.position);
        GameObject rubbish_bag2 = Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("Rubish_bag"));
        rubbish_bag2.transform.SetParent(Helper_GUI.rubbish_tutorial2.transform);
        rubbish_bag2.transform.localPosition = new Vector3(0, 0, 0);
        Helper_GUI.rubbish_tutorial2.SetActive(true);
        rubbish_bag2.GetComponent<Rubish_bag>().showBag();
        rubbish_bag2.GetComponent<Rubish_bag>().showBag();
        yield return new WaitForSeconds(2f);
        // Uses step as it stands when the delay ends, which is 13 when started from step 13.
        Helper_GUI.TypeTextMessage(Language.Get("ini_tutorial" + step, "Helper"), 1, false, "");
        Helper_GUI.pointArrowTo(EventsActivity.getInstance().Main_GUI.urban_GUI.improves_button.gameObject, new Vector2(10, 50), ui_cam, false);
        EventsActivity.getInstance().Main_GUI.urban_GUI.improves_button.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Each call hides the current route point and shows the next, playing a sound first. The
    /// fourth point also restores the main GUI, locks the character GUI to follow the worker and
    /// grants 750 coins through increaseStat. Any call with point above 5 advances tutorial 1, so
    /// calls after the route is finished keep advancing it.
    /// </summary>
    public void nextPoint()
    {
        SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.tutorial_point);
        point++;
        if (point == 2)
        {
            Helper_GUI.Tutorial1_point1.SetActive(false);
            Helper_GUI.pointArrowTo(Helper_GUI.Tutorial1_point2, new Vector2(50,70), null, false);
            Helper_GUI.Tutorial1_point2.SetActive(true);
        }
        else if (point == 3)
        {
            Helper_GUI.Tutorial1_point2.SetActive(false);
            Helper_GUI.pointArrowTo(Helper_GUI.Tutorial1_point3, new Vector2(50, 70), null, false);
            Helper_GUI.Tutorial1_point3.SetActive(true);
        }
        else if (point == 4)
        {
            Helper_GUI.Tutorial1_point3.SetActive(false);
            Helper_GUI.pointArrowTo(Helper_GUI.Tutorial1_point4, new Vector2(50, 70), null, false);
            Helper_GUI.Tutorial1_point4.SetActive(true);
            EventsActivity.getInstance().Main_GUI.show();
            CameraUtilsActivity.getInstance().camera_hit.character_GUI.character_objects.SetActive(false);
            CameraUtilsActivity.getInstance().camera_hit.character_GUI.b_blocked = true;
            CameraUtilsActivity.getInstance().camera_hit.followCharacter(Workerman);
            EventsActivity.getInstance().Main_GUI.urban_GUI.hideImprovesButtons();
            EventsActivity.getInstance().Main_GUI.increaseStat("coins", 750,0f);
        }
        else if (point == 5)
        {
            Helper_GUI.Tutorial1_point4.SetActive(false);
            Helper_GUI.pointArrowTo(Helper_GUI.Tutorial1_point5, new Vector2(50, 70), null, false);
            Helper_GUI.Tutorial1_point5.SetActive(true);
        }
        else
        {
            Helper_GUI.Tutorial1_point5.SetActive(false);
            Helper_GUI.arrow.SetActive(false);
            nextMessage_tutorial1();
        }
    }

    /// <summary>
    /// The first call swaps car point 1 for car point 2 and moves the compass. Any later call
    /// clears the markers and advances tutorial 3 from step 8, since step 7 was incremented after
    /// showing car point 1.
    /// </summary>
    public void nextCarPoint()
    {
        SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.tutorial_point);
        car_point++;
        if (car_point == 2)
        {
            Helper_GUI.car_point1.SetActive(false);
            Helper_GUI.pointArrowTo(Helper_GUI.car_point2, new Vector2(50, 70),null, false);
            Helper_GUI.car_point2.SetActive(true);
            CompassActivity.getInstance().useCompass(Helper_GUI.car_point2, true);
        }
        else
        {
            CompassActivity.getInstance().hideCompass();
            Helper_GUI.arrow.SetActive(false);
            Helper_GUI.car_point2.SetActive(false);
            nextMessage_tutorial3();
        }
    }

    /// <summary>
    /// Hides the dialog, then points the arrow and compass at the Van while the camera aims at the
    /// worker.
    /// </summary>
    public void startMission()
    {
        Helper_GUI.dialog.SetActive(false);

        //indicador del coche y seguimiento del worker
        Van = GameObject.Find("/Vehicles/Van");
        Helper_GUI.pointArrowTo(Van, new Vector2(50, 70), null, false);
        CameraUtilsActivity.getInstance().camera_mover.AimCameraTo(Workerman.transform.position);
        CompassActivity.getInstance().useCompass(Van,false);
    }

    /// <summary>
    /// Shifts the target's sibling index by delta; for example, index 10 with delta -7 becomes 3.
    /// In a UI canvas, later siblings draw on top, so this changes what the helper covers.
    /// </summary>
    public void MoveInHierarchy(GameObject target, int delta)
    {
        int target_current_idx = target.transform.GetSiblingIndex();
        target.transform.SetSiblingIndex(target_current_idx+delta);
    }
}
