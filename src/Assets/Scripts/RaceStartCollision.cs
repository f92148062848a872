/*
 * Reports a race finish when a vehicle not parented to "competition_car" enters this trigger.
 */
using UnityEngine;

public class RaceStartCollision : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "vehicle" && other.transform.parent.name != "competition_car")
            RaceActivity.getInstance().FinishArrive();
    }
}
