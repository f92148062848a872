/*
 * Cycles two pairs of traffic lights forever. Lights 1 and 2 turn on, after 1.5 s lights 3 and 4
 * turn off, after 5 s they turn on, after 1.5 s lights 1 and 2 turn off, and then it waits 5 s. A
 * full cycle takes 13 seconds.
 */
using UnityEngine;
using System.Collections;

public class TrafficLightsController : MonoBehaviour {
    public GameObject traffic_light1;
    public GameObject traffic_light2;
    public GameObject traffic_light3;
    public GameObject traffic_light4;
    public GameObject traffic_light5;

    void Start() {
        StopAllCoroutines();
        StartCoroutine(trafficLights());
    }

    // Restart the coroutine each time the object is enabled
    void OnEnable() {
        // OnEnable runs before Start on the first activation, so stopping first keeps a single
        // cycle running.
        StopAllCoroutines();
        StartCoroutine(trafficLights());
    }
    IEnumerator trafficLights() {
        while (true) {
            traffic_light1.SetActive(true);
            traffic_light2.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            traffic_light3.SetActive(false);
            traffic_light4.SetActive(false);
            yield return new WaitForSeconds(5f);
            traffic_light3.SetActive(true);
            traffic_light4.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            traffic_light1.SetActive(false);
            traffic_light2.SetActive(false);
            yield return new WaitForSeconds(5f);
        }
    }

}
