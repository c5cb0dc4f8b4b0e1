/*
 * Button whose isPressed stays true on every frame while it owns at least one finger.
 */
using UnityEngine;

public class RepeatButtonControl : Control {
	
	public Texture2D buttonTexture;
	public bool isPressed;

	protected override void Update ()
	{
		
		base.Update();
		
		isPressed = hasTouches ? true : false;
		
	}
	void OnGUI() {
		GUI.DrawTexture(ControlRect, buttonTexture, ScaleMode.ScaleToFit);	
	}

}
