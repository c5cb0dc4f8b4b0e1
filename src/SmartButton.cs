/*
 * Button reporting Down, Stay or Up from the mouse or from its owned touches.
 */
using UnityEngine;

public class SmartButton : Control {
	
	public enum ButtonState
	{
		Normal,
		Down,
		Stay,
		Up
	}
	
	public Texture2D buttonTexture;
	public bool enableMultiTouch;
	public ButtonState buttonState;
	
	protected override void Update ()
	{	base.Update();
		
		// The mouse state wins when the pointer is inside the rect with the button involved;
		// otherwise the touches decide.
		switch(mouseState)
		{
		case MouseState.Out: CheckTouches();break;
		case MouseState.Hover:CheckTouches();break;
		case MouseState.Down: buttonState = ButtonState.Down;break;
		case MouseState.Up: buttonState = ButtonState.Up;break;
		case MouseState.Stay: buttonState = ButtonState.Stay;break;
		}
		
	}
	
	void CheckTouches()
	{
		if (hasTouches){
			if (enableMultiTouch){
				// With several owned touches the last one in the list decides the state.
				for (int i = 0; i < touches.Count; i++){
					Touch touch = touches[i];
					if ( touch.phase == TouchPhase.Began ){
						buttonState = ButtonState.Down;
						
					}else
					{
						buttonState = ButtonState.Stay;
					}
					
				}
				
			}else
			{
				if ( GetTouch(0).phase == TouchPhase.Began ){
						
							buttonState = ButtonState.Down;
						
					}else
					{
						buttonState = ButtonState.Stay;
					}
			}
			
		}else
		{
			// With no touches the state settles on Up; Normal is not assigned here.
			buttonState = ButtonState.Up;
		}
	}
	
	void OnGUI() {
		GUI.DrawTexture(ControlRect, buttonTexture, ScaleMode.ScaleToFit);	
	}

}
