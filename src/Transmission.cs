/*
 * Draws an on-screen gear toggle in the lower-right corner with IMGUI. Each frame it turns the
 * Control base's mouse state into buttonState, reading touches instead when the pointer is out or
 * hovering. A held press flips moveUp once, and OnGUI draws buttonTexture1 or buttonTexture2 to
 * match. gGame copies moveUp every frame, and nothing updates or draws while Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Transmission : Control
{
	public Texture2D buttonTexture1;
	public Texture2D buttonTexture2;
	public bool enableMultiTouch;
	public bool moveUp;
	public float ButtonSize;
	public float OffSet;
	public float BottomPadding;
	public enum ButtonState
	{
		Normal, Down, Stay, Up
	};
	
	public ButtonState buttonState;
	public bool show = true;
	
	/// <summary>
	/// Counts frames spent not held; a hold flips moveUp only after more than five of them, so
	/// keeping the button down flips it just once.
	/// </summary>
	private int tmp;
	private bool HovOff;

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		float posX, posY;
		// Sizes come from screen height: with a 1080 px tall screen and ButtonSize 0.2, the rect
		// is 172.8 wide and 324 tall, right-aligned with an OffSet margin.
		float sizeX = Screen.height * ButtonSize *0.8f;
		float sizeY = Screen.height * ButtonSize*1.5f;
		
		posX = Screen.width - Screen.height * OffSet - sizeX;
		posY = Screen.height - sizeY - Screen.height * BottomPadding;
		
		ControlRect = new Rect(posX, posY, sizeX, sizeY);
		moveUp = true;
		tmp = 0;
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		if(Time.timeScale>0){
		base.Update();
		
		switch (mouseState)
		{
		case MouseState.Out:
			CheckTouches ();
			break;
		case MouseState.Hover:
			CheckTouches ();
			break;
		case MouseState.Down:
			buttonState = ButtonState.Down;
			break;
		case MouseState.Up:
			buttonState = ButtonState.Up;
			break;
		case MouseState.Stay:
			buttonState = ButtonState.Stay;
			break;
		}
		
		
		if (buttonState == ButtonState.Stay) {
			// tmp does not grow while held, so the next flip needs a release of at least six
			// frames followed by another hold.
			if (tmp > 5) {tmp = 0; moveUp = !moveUp;}
		} else {tmp +=1;}
		
		}
	}

	private void CheckTouches()
	{
		if (hasTouches)
		{
			if (enableMultiTouch)
			{
				// Every touch overwrites buttonState, so the last touch in the list decides the
				// result.
				for (int i = 0; i < touches.Count; i++)
				{
					Touch t = touches[i];
					
					if (t.phase == TouchPhase.Began)
					{
						buttonState = ButtonState.Down;
					}
					else
					{
						buttonState = ButtonState.Stay;
					}
					
				}
			}
			else
			{
				if (GetTouch (0).phase == TouchPhase.Began)
				{
					buttonState = ButtonState.Down;
				}
				else
				{
					buttonState = ButtonState.Stay;
				}
			}
		}
		else
		{
			// With no touches the button reads as released, which lets tmp start counting again.
			buttonState = ButtonState.Up;
		}
	}

	void OnGUI()
	{
		if(Time.timeScale>0){
		if (moveUp) {GUI.DrawTexture(ControlRect, buttonTexture1);}
			else {GUI.DrawTexture(ControlRect, buttonTexture2);}
		}
	}
}
