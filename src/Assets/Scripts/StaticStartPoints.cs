/*
 * Collects start positions from objects named Point1, Point2 and onward, and hands each one out
 * once, either the nearest to a position or a random one, removing it from the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaticStartPoints : MonoBehaviour {

    public List<Vector3> ini_startpoints = new List<Vector3>();

    void Awake()
    {
        // The scan stops at the first missing number, so points after a gap are never collected.
        for (int i = 1; GameObject.Find("ini_startpoints/Point" + i); i++)
        {
            ini_startpoints.Add(GameObject.Find("ini_startpoints/Point" + i).transform.position);
        }
    }

    public Vector3 getStartPointNearest(Vector3 my_position)
    {
        // A point more than 1000 away never counts as nearest, and index 0 is returned instead; an
        // empty list throws.
        float min_dist = 1000;
        int id = 0;

        for(int i=0;i<ini_startpoints.Count;i++)
        {
            if(Vector3.Distance(my_position,ini_startpoints[i]) < min_dist)
            {
                min_dist = Vector3.Distance(my_position,ini_startpoints[i]);
                id = i;
            }
        }

        Vector3 token = ini_startpoints[id];
        ini_startpoints.Remove(token);

        return token;
    }

    public Vector3 getRandomPosition()
    {
        Vector3 token = ini_startpoints[Random.Range(0, ini_startpoints.Count)];
        ini_startpoints.Remove(token);

        return token;
    }
}
