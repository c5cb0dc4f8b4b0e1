/*
 * Harvest pickup trigger: when the player touches it, it resets car1's time_zerno, and outside
 * level 3 it adds score while the motor is running.
 */
using UnityEngine;

public class gFarmUroz : MonoBehaviour {
	public int score;

	void OnTriggerEnter(Collider coll){

		if (coll.tag == "Player"){
		GameObject player = GameObject.Find("car1");
			if (player != null){
				GameObject.Find("car1").GetComponent<CarController>().time_zerno = 100f;
				// Destroy takes effect at the end of the frame, so the score check below still
				// runs.
				Destroy(gameObject);
			}
			if(GameObject.Find("Camera").GetComponent<gGame>().GetLevel() != 3 && GameObject.Find("Camera").GetComponent<gGame>().player.GetComponent<CarController>().motor > 0){
				
				GameObject.Find("Camera").GetComponent<gGame>().AddScore(score);
				Destroy(gameObject);
			}
		}
	}

}
