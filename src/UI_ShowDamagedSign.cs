/*
 * Plays a two-second popup each time it is enabled, growing from nothing to 1.5 scale and blending
 * From to To, then deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ShowDamagedSign : MonoBehaviour {

	float Timer; 	float Duration = 2f;

	public Text MyText;
	int MinTextSize = 5; 	int MaxTextSize = 140;

	public Color From;
	public Color To;
	public RectTransform MyRect;

	void OnEnable()
	{
		// Resetting on each enable restarts the animation whenever the popup is reused.
		Timer = Duration;
	}

	void Update () {
		Timer = Timer - Time.deltaTime;
        // Scale is elapsed time times 1.5 over Duration, e.g. 0.75 after one second; the colour
        // blend starts 0.3 s late and is clamped at From until then.
        MyRect.localScale = Vector3.one* ((Duration - Timer) * 1.5f / Duration);
        MyText.color = Color.Lerp( From, To, ( -0.3f + (Duration - Timer) )/Duration) ; // RGB remains the same (wrong offect when alpha = 0);
        if (Timer < 0) {
			gameObject.SetActive (false);
		}
	}
}
