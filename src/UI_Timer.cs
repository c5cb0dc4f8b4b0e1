/*
 * Countdown that shows the remaining time as two-digit minutes and seconds and calls DieFromTime
 * when it runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_Timer : MonoBehaviour {
    public float timer;
    public Text MinutesText;
    public Text SecondsText;
    int minutes, seconds;

	// Update is called once per frame
	void Update () {
        minutes = (int)(timer / 60);
        seconds = (int)(timer % 60);
        // Example: timer 125.7 shows "02" and "05".
        MinutesText.text = (minutes > 9 ? "" : "0") + minutes.ToString();
        if (seconds > 9)
        {
            SecondsText.text = seconds.ToString();
        }
        else
        {
            SecondsText.text = "0" + seconds.ToString();
        }
        timer -= Time.deltaTime;
        if (timer < 0)
        {
            // Resets to 0.3 each time the timer drops below zero.
            timer = 0.3f;
            MenuManagerCity.instance.DieFromTime();
        }
	}


}
