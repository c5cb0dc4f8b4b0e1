/*
 * Routes screen touches to controls. Instance is set in Awake, and each Control registers in its
 * Start, which re-sorts the list. A touch that begins goes to the first control in sorted order
 * whose rect contains it, so Control-state and higher-priority controls win overlaps. Ended or
 * cancelled touches are removed from every control.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchController : MonoBehaviour {
	
	public static TouchController Instance;
	
	List<Control> controls;
	
	int screenHeight;
	
	void Awake()
	{
		Instance = this;
		screenHeight = Screen.height;
		controls = new List<Control>();
		
	}
	
	void Update()
	{
			for (int i = 0; i < Input.touchCount; i ++)
			{
				Touch touch = Input.touches[i];
				
				switch(touch.phase)
				{
				case TouchPhase.Began:		AddTouch(touch);break;
				case TouchPhase.Ended:		RemoveTouch(touch);break;
				case TouchPhase.Canceled:	RemoveTouch(touch);break;	
				}
			}
	}
	
	public void AddControl(Control control)
	{
		controls.Add(control);
		controls.Sort(new Control.ControlComparer());
	}
	
	void AddTouch(Touch touch)
	{
			// Re-read on each touch so the y flip matches the current screen size.
			screenHeight = Screen.height;
			Vector2 position = new Vector2(touch.position.x, screenHeight - touch.position.y);
			for (int i = 0; i < controls.Count; i ++)
			{
				if (controls[i].ControlRect.Contains(position))
				{
					controls[i].AddFinger(touch.fingerId);
					break;
				}
			}
	}
	
	void RemoveTouch(Touch touch)
	{
			for (int i = 0; i < controls.Count; i ++)
			{
				controls[i].RemoveFinger(touch.fingerId);
			}
	}
}
