/*
 * Draws an on-screen steering wheel with IMGUI and keeps its rotation angle within plus or minus
 * maxAngle. While a mouse press is held, or while a touch is present, pointer movement turns the
 * wheel. Otherwise the angle eases back toward zero. gGame reads Angle divided by maxAngle as a
 * steering value from -1 to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelControl : Control
{
	public float maxAngle;
	public float wheelSize;
	public float BottomPadding;
	private float angle;
	public Texture wheelTexture;
	public bool show = true;
	
	public float Angle
	{
		get { return angle; }
		// Every write goes through this clamp, so each step of UpdateWheel stays within range.
		// With maxAngle 30, adding 10 to 25 stores 30.
		set { angle = Mathf.Clamp (value, -maxAngle, maxAngle); }
	}

	protected override void Start()
	{
		base.Start();
		
		float posX, posY;
		float sizeX = Screen.height * wheelSize;
		float sizeY = Screen.height * wheelSize;
		
		// The wheel is square, with a side of wheelSize times the screen height, placed 1.2 sides
		// in from the right edge.
		posX = Screen.width - sizeX*1.2f;
		posY = Screen.height - sizeY  - Screen.height * BottomPadding;
		ControlRect = new Rect(posX, posY, sizeX, sizeY);
		
	}
	
	protected override void Update ()
	{
		if(Time.timeScale > 0){
		base.Update();

		Vector2 mousePos = Vector2.zero;
		Vector2 mouseDelta = Vector2.zero;
		
		if (mouseState == MouseState.Stay)
		{	
			
			// Y is flipped into GUI space, where it grows downward, so it can be compared with
			// ControlRect.center.
			mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); 
			
			mouseDelta = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
			mouseDelta*=5;
			
			UpdateWheel(mousePos, mouseDelta);
		}
		else if (hasTouches)
		{	
			
			Touch cTouch = GetTouch (0); 
			mousePos = new Vector2(cTouch.position.x, Screen.height - cTouch.position.y);

			mouseDelta = cTouch.deltaPosition;
			
			UpdateWheel(mousePos, mouseDelta);
		}
		else
		{
			// Each frame with no input moves a fraction of 3 × smoothDeltaTime of the way back to
			// zero.
			Angle = Mathf.Lerp(Angle, 0, Time.smoothDeltaTime * 3);
		}
		
		}
	}


	private void UpdateWheel(Vector2 position, Vector2 delta)
	{
		delta.x = delta.x*1f;
		delta.y = delta.y*1f;
		
		// The sign depends on the pointer's side of the centre so the wheel follows a circular
		// drag. For example, below the centre, a rightward drag of 4 turns it by -4.
		if (position.y > ControlRect.center.y)
		{
			Angle -= delta.x;
		}
		else
		{
			Angle += delta.x;
		}
		
		if (position.x < ControlRect.center.x)
		{
			Angle += delta.y;
		}
		else
		{
			Angle -= delta.y;
		}
	}

	private void OnGUI()
	{
		if(Time.timeScale > 0){
		Matrix4x4 matrixBackup = GUI.matrix;
		
		// Rotation is applied to the GUI matrix, and the matrix is restored afterwards so later
		// GUI drawing is not rotated.
		GUIUtility.RotateAroundPivot(Angle, ControlRect.center);
		
		GUI.DrawTexture(ControlRect, wheelTexture, ScaleMode.StretchToFill);	
		
	    GUI.matrix = matrixBackup;
		}
		
	}
}
