/*
 * Blinks a Text: about one second hidden, then two seconds shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GlowingText : MonoBehaviour {

	float TimerGlow;
	Text txt;
	void Start () {
		txt = GetComponent<Text> ();
	}

	void Update () {
		TimerGlow = TimerGlow + Time.deltaTime;
		if (TimerGlow > 1) {
			TimerGlow = 0;
			if (txt.enabled == false) {
				// Restarting from -1 instead of 0 keeps the text visible for two seconds before it
				// hides again.
				TimerGlow = -1;			
				txt.enabled = true;
			} else {
				txt.enabled = false;
			}
		}
	}
}
