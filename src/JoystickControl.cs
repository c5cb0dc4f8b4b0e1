/*
 * Virtual joystick that maps the first owned touch to a position from -1 to 1 on each axis around
 * a centre given as screen fractions. Example: on 1920 by 1080, joyCenter (0.2, 0.7) and radius
 * 0.15 give jCenter (384, 324), rad 162 and rect (222, 594, 324, 324).
 */
using UnityEngine;

public class JoystickControl : Control {
	
	public Texture2D joyTexture;	
	public Vector2 joyCenter;
	public float radius;
	public Vector2 joyPosition;
	
	Vector2 jCenter;
	float rad;
	
	protected override void Start()
	{
		base.Start();
		
		float screenW = Screen.width;
		float screenH = Screen.height;
		
		// joyCenter.y is measured from the top, but jCenter is kept in input coordinates to match
		// raw touch positions.
		jCenter = new Vector2(screenW * joyCenter.x, screenH - screenH * joyCenter.y);
		rad = (screenH < screenW) ? screenH*radius : screenW*radius;
		ControlRect = new Rect(jCenter.x - rad, screenH - jCenter.y -rad, 2*rad, 2*rad);
		
	}
	
	protected override void Update()
	{
		
		base.Update();
		if (Application.isEditor){
			joyPosition = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		}else{
		if (touchCount>0){
			Touch touch = GetTouch(0);

            float dpx;
            // Reduces to the offset divided by rad. Example: touch x 465 gives 81 / 162 = 0.5.
            dpx = (touch.position.x-jCenter.x)/(rad*0.01f)*0.01f;

            float dpy = (touch.position.y-jCenter.y)/(rad*0.01f)*0.01f;

                dpx = Mathf.Clamp(dpx, -1, 1);
                dpy = Mathf.Clamp(dpy, -1, 1);

                joyPosition = new Vector2(dpx, dpy);



            }else{
				joyPosition = Vector2.zero;
			}
		}
	}
	
	void OnGUI() {
		GUI.DrawTexture(ControlRect, joyTexture);	
	}

}
