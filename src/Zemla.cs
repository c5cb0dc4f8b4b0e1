/*
 * Scores one point and shows its mesh the first time a Player-tagged collider enters while the
 * registered car's motor is positive.
 */
using UnityEngine;

public class Zemla : MonoBehaviour {
    private bool on = false;
	void OnTriggerEnter (Collider coll) {
        if ((coll.tag == "Player") && (on == false) && (GameObject.Find("Camera").GetComponent<gGame>().player.GetComponent<CarController>().motor > 0))
        {
            on = true;
            GameObject.Find("Camera").GetComponent<gGame>().AddScore(1);
            GetComponent<MeshRenderer>().enabled = true;
        }
	}
}
