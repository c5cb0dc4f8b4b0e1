/*
 * Waypoint node storing the following and preceding waypoint transforms assigned in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class WP : MonoBehaviour {

    public List<Transform> next_wps;
    public Transform[] prev_wps;

    void OnDrawGizmos()
    {
        foreach (Transform wp in next_wps)
        {
            if(wp != null)
            {
                Gizmos.color = Color.green;
            }
        }




    }
}
