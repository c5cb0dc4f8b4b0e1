/*
 * Touch button with a fixed 200 by 200 rect at the screen's top-left corner. isPressed is true
 * only on a frame where its first owned finger begins.
 */
using UnityEngine;

public class ButtonControl : Control {
	
	public Texture2D buttonTexture;
	public bool isPressed;

	protected override void Start ()
	{
		base.Start();
		ControlRect = new Rect(0, 0, 200, 200);
	}
	
	protected override void Update ()
	{
		
		base.Update();
		
		if (hasTouches){
			if ( GetTouch(0).phase == TouchPhase.Began ){
				isPressed = true;
			}else{
				isPressed = false;
			}
				
		}
	}
	void OnGUI() {
		GUI.DrawTexture(ControlRect, buttonTexture, ScaleMode.ScaleToFit);	
	}

}
