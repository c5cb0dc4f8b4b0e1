/*
 * Pedal button sized and placed as fractions of screen height, 0.75 times ButtonSize wide and 1.5
 * times tall. Example: height 1080 and ButtonSize 0.2 give a 162 by 324 rect.
 */
using UnityEngine;

public class PedalRight : Control {

	public bool show = true;
	public Texture2D buttonTexture;
	public bool enableMultiTouch;
	public float ButtonSize;
	public float OffSet = 0f;
	public float BottomPadding = 0f;
	public enum ButtonState
	{
		Normal,
		Down,
		Stay,
		Up
	}
	public ButtonState buttonState;
	
	protected override void Start ()
	{
		base.Start ();
		float rectW, rectH, x, y;
		rectW = Screen.height * ButtonSize * 0.75f;
        rectH = Screen.height * ButtonSize * 1.5f;
        x = Screen.height * OffSet;
        y = Screen.height - rectH - Screen.height * BottomPadding;

		ControlRect = new Rect(x, y, rectW, rectH);

	}
	
	protected override void Update ()
	{	base.Update();

		// Mouse input inside the rect takes precedence; touches are consulted only when the mouse
		// is Out or Hover.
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
		// Hidden while time is paused.
		if (Time.timeScale > 0)
		{
			GUI.DrawTexture(ControlRect, buttonTexture, ScaleMode.ScaleToFit);
		}
	}

}
