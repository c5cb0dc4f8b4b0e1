/*
 * Full-screen control that outputs a per-frame drag delta. In the editor it reads the mouse axes;
 * on a device it reads the first owned touch's delta scaled by sense, and zero when there is none.
 */
using UnityEngine;

public class DeltaView : Control
{
	
	public float sense;
	public Vector2 delta;
	
	protected override void Start()
	{
		base.Start();
		ControlRect = new Rect(0, 0, Screen.width, Screen.height);
		
	}
	
	protected override void Update()
	{
		base.Update();
		
		if (Application.isEditor){
			delta = new Vector2(Input.GetAxis("Mouse X"), -Input.GetAxis("Mouse Y"));
		}else{
			if (touchCount > 0){
				Touch touch = GetTouch(0);
				
				delta = new Vector2(touch.deltaPosition.x * sense, -touch.deltaPosition.y* sense);
				
			}else{
				delta = Vector2.zero;
			}
		}
	}
	
}
