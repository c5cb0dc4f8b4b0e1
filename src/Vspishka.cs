/*
 * Flashes an image white each time it is enabled, then fades it to the Transparent colour over 0.2
 * s of unscaled time, so the fade ignores the time scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Vspishka : MonoBehaviour {

	public Color White;
	public Color Transparent;
	private float duration=0.2f;
	private float Timer;
	public Image img;

	void OnEnable(){
		img.color=White;
		Timer=duration;
	}


	// Update is called once per frame
	void Update () {
		Timer-=Time.unscaledDeltaTime;
		img.color=Color.Lerp(Transparent,White,Timer/duration);
	}
}
