/*
 * Starts and ends the city's mission events. init activates the target for the given GameEvent
 * type and points the compass and touch camera at it, and endEvent resets that target. For an
 * epidemic, Ill_citiziens holds the infected citizens. cureIll removes them one at a time,
 * retargets the compass at the nearest remaining one, and reports success to EventsActivity once
 * the list is empty.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PNJController : MonoBehaviour 
{
    public GameObject Thief;
    public GameObject Injured;
    public GameObject cure_pack;

    public List<GameObject> Car_breakable_list = new List<GameObject>();
    public List<GameObject> Citiziens = new List<GameObject>();
    public List<GameObject> Ill_citiziens = new List<GameObject>();

    // Use this for initialization
    void Start() 
    {
        Thief.SetActive(false);
        Injured.SetActive(false);
    }

    public void init(GameEvent.EVENT_TYPE event_type)
    {
        EventsActivity.getInstance().showMissionGUI();

        if (event_type == GameEvent.EVENT_TYPE.THIEF)
        {
            Thief.SetActive(true);
            CompassActivity.getInstance().useCompass(Thief, false);
            UrbanActivity.getInstance().TouchCamera.AimCameraTo(Thief.transform.position);
        }
        else if (event_type == GameEvent.EVENT_TYPE.INJURED)
        {
            Injured.SetActive(true);
            UrbanActivity.getInstance().TouchCamera.AimCameraTo(Injured.transform.position);
            CompassActivity.getInstance().useCompass(Injured, false);
        }
        else if (event_type == GameEvent.EVENT_TYPE.BROKEN_CAR)
        {
            // Range excludes its maximum, so every entry can be picked; the list needs at least
            // one car.
            int rand = UnityEngine.Random.Range(0, Car_breakable_list.Count);
            Car_breakable_list[rand].GetComponent<trafficRoute>().breakCar();
            UrbanActivity.getInstance().TouchCamera.AimCameraTo(Car_breakable_list[rand].transform.position);
            CompassActivity.getInstance().useCompass(Car_breakable_list[rand], false);
        }
        else if (event_type == GameEvent.EVENT_TYPE.EPIDEMY)
        {
            // A citizen qualifies if it is active and not already ill and, when tagged
            // "character", is not the selected agent; this count caps the loop so the retries
            // below can finish.
            int can_fall_ill = Citiziens.FindAll(c => !Ill_citiziens.Contains(c) && c.activeSelf && (c.tag != "character" || !c.GetComponent<AgentController>().selected)).Count;
            // At most five citizens fall ill: with 3 qualifying, exactly 3 do.
            for (int i = 0; i < Mathf.Min(5, can_fall_ill); i++)
            {
                GameObject citizen_ill = Citiziens[UnityEngine.Random.Range(0, Citiziens.Count)];

                // The draw is repeated until a healthy citizen comes up, and an inactive or
                // selected pick is rejected below, where i-- retries the same slot.
                while (Ill_citiziens.Contains(citizen_ill))
                    citizen_ill = Citiziens[UnityEngine.Random.Range(0, Citiziens.Count)];

                if ((citizen_ill.tag != "character" || !citizen_ill.GetComponent<AgentController>().selected) && citizen_ill.activeSelf)
                {
                    Ill_citiziens.Add(citizen_ill);

                    // Agents and plain citizens use different controllers; citizens get true here
                    // and false when they are cured in endEvent.
                    if (citizen_ill.tag == "character")
                        citizen_ill.GetComponent<AgentController>().changeState(AgentController.AGENT_STATE.ILL);
                    else
                        citizen_ill.GetComponent<CitizienController>().changeState(CitizienController.CITIZIEN_STATE.ILL, true);
                }
                else
                    i--;
            }

            cure_pack.SetActive(true);
            CompassActivity.getInstance().useCompass(cure_pack, false);
            UrbanActivity.getInstance().TouchCamera.AimCameraTo(cure_pack.transform.position);
        }
    }

    public void endEvent(GameEvent.EVENT_TYPE event_type)
    {
        if (event_type == GameEvent.EVENT_TYPE.THIEF)
            Thief.GetComponent<ThiefController>().iniThief();
        else if (event_type == GameEvent.EVENT_TYPE.INJURED)
            Injured.GetComponent<InjuredController>().iniInjured();
        else if (event_type == GameEvent.EVENT_TYPE.BROKEN_CAR)
        { }
        else if (event_type == GameEvent.EVENT_TYPE.EPIDEMY)
        {
            // Each infected citizen goes back to normal before the list is cleared, so the next
            // epidemic starts from an empty list.
            foreach (GameObject ill in Ill_citiziens)
            {
                if (ill.tag == "character")
                    ill.GetComponent<AgentController>().changeState(AgentController.AGENT_STATE.NORMAL);
                else
                    ill.GetComponent<CitizienController>().changeState(CitizienController.CITIZIEN_STATE.NORMAL, false);
            }

            Ill_citiziens.Clear();
            cure_pack.SetActive(false);
        }
    }

    public GameObject getNearestIll()
    {
        // Because the search starts at 1000, an ill citizen farther than that from orig_null is
        // never picked and index 0 is returned instead; an empty list throws.
        float min_dist = 1000f;
        int ill_id = 0;

        for (int i = 0; i < Ill_citiziens.Count; i++)
        {
            float distance = Vector3.Distance(Ill_citiziens[i].transform.position, CompassActivity.getInstance().orig_null.position);

            if (distance < min_dist)
            {
                ill_id = i;
                min_dist = distance;
            }
        }

        return Ill_citiziens[ill_id];
    }

    public void cureIll(GameObject ill)
    {
        Ill_citiziens.Remove(ill);

        // When the last ill citizen is removed, the event counts as a success.
        if (Ill_citiziens.Count > 0)
            CompassActivity.getInstance().useCompass(getNearestIll(), false);
        else
            EventsActivity.getInstance().successEvent();
    }
}
