/*
 * Base for on-screen controls that own touches by finger id and also track the mouse against
 * ControlRect. Awake creates the lists, and Start registers the control with
 * TouchController.Instance, which must already exist. TouchController calls AddFinger and
 * RemoveFinger as touches begin and end. Each Update rebuilds the touches list from those finger
 * ids and recomputes mouseState, so subclasses must call base.Update before reading hasTouches or
 * GetTouch. All positions are converted to GUI coordinates, with the origin at the top-left and y
 * pointing down.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Control : MonoBehaviour {
	
	public enum ControlState{
		Control,
		World
	}
	
	public enum Priority{
		Low,
		Middle,
		High
			
	}
	
	public enum MouseState{
		
		Out,
		Hover,
		Down,
		Stay,
		Up
	}
	
	public ControlState state;
	public Priority priority;
	public MouseState mouseState;
	
	
	
	
	public Rect ControlRect{
		get;
		set;
	}
	
	List<int> fingers;
	
	/// <summary>
	/// Read when used, so it follows the screen when it is resized or rotated.
	/// </summary>
	int screenHeight { get { return Screen.height; } }
	

	/// <summary>
	/// Orders Control-state controls before World ones, and within the same state orders higher
	/// priority first. Example: comparing High with Low returns -1, so the High control comes
	/// first.
	/// </summary>
	public class ControlComparer : IComparer<Control>{
			
		public int Compare(Control x, Control y) 
		{
		    if (x.state == ControlState.Control && y.state == ControlState.Control)
			{
				return CheckPriority(x.priority, y.priority);	
			}else
			if ( (x.state == ControlState.Control) && (y.state == ControlState.World) ){
				return -1;
			}else
			if ( (x.state == ControlState.World) && (y.state == ControlState.Control) )
			{
				return 1;
			}else
			if ( (x.state == ControlState.World) && (y.state == ControlState.World) )
			{
				return CheckPriority(x.priority, y.priority);
			}
			return 1;
		}
		
		int
		CheckPriority(Priority pr1, Priority pr2){
			int p1 = pr1 == Priority.High ? 2 : (pr1 == Priority.Middle ? 1 : 0);
			int p2 = pr2 == Priority.High ? 2 : (pr2 == Priority.Middle ? 1 : 0);

			if (p1 < p2) return 1;
			if (p1 == p2) return 0;
			return -1;
		}
			
	}

	
	protected virtual void Awake()
	{
		fingers = new List<int>();
		touches = new List<Touch>();
		
	}
	
	protected virtual void Start()
	{
		TouchController.Instance.AddControl(this);
		
	}
	
	protected virtual void Update()
	{
		UpdateTouches();
		UpdateMouse();
	}
	
	void UpdateMouse()
	{
		// Flips y from the input's bottom-left origin. Example: on a 1080-high screen, mouse y 100
		// becomes 980.
		Vector2 mousePosition = new Vector2(Input.mousePosition.x, screenHeight - Input.mousePosition.y);
		if (ControlRect.Contains(mousePosition)){
			
			// Press is checked before release and held, so the frame the button goes down reports
			// Down rather than Stay.
			if (Input.GetMouseButtonDown(0)){
				mouseState = MouseState.Down;
			}else if(Input.GetMouseButtonUp(0)){
				mouseState = MouseState.Up;
			}else if(Input.GetMouseButton(0)){
				mouseState = MouseState.Stay;
			}else{
				mouseState = MouseState.Hover;
			}
			
		}else{
			mouseState = MouseState.Out;
		}
	}
	
	protected List<Touch> touches{
		get;
		set;
	}
	
	/// <summary>
	/// Fingers no longer in Input.touches are skipped. The remaining touches keep the order of
	/// fingers, so index 0 is the earliest still-active owned finger.
	/// </summary>
	void UpdateTouches()
	{
		touches.Clear();		
		for (int i = 0; i < fingers.Count; i ++)
		{
			Touch touch;
			if (FindTouch(fingers[i], out touch))
			{
				touches.Add(touch);
			}
		}

	}
	bool FindTouch(int fingerId, out Touch touch)
	{
		for (int i = 0; i < Input.touchCount; i ++)
		{
			if (Input.touches[i].fingerId == fingerId)
			{
				touch = Input.touches[i];
				return true;
			}
		}
		touch = new Touch();
		return false;
	}
	

	protected int touchCount{
		get{ return touches.Count;}
	}

	public bool hasTouches{
		get {return touchCount>0 ? true : false;	}
	}
		
	/// <summary>
	/// Throws if i is not below touchCount.
	/// </summary>
	protected Touch GetTouch(int i)
	{
		return touches[i];
	}
	
	protected Vector2 GetTouchPosition(int i)
	{
		return new Vector2(touches[i].position.x, screenHeight - touches[i].position.y);
	}
	
	protected
	Vector2 GetRelativeTouchPosition(int i)
	{
		Vector2 touch = GetTouchPosition(i);
		// Result is 0 to 1 across the rect. Example: rect x 100, width 200, touch x 150 gives
		// 0.25.
		float relX = (touch.x - (ControlRect.center.x - ControlRect.width * 0.5f))/ControlRect.width;
		float relY = (touch.y - (ControlRect.center.y - ControlRect.height * 0.5f))/ControlRect.height;
		return new Vector2(relX, relY);
	}
	
	public void AddFinger(int fingerId)
	{
		fingers.Add(fingerId);		
	}
	
	public void RemoveFinger(int fingerId)
	{
		// Removes one matching id and does nothing if the id is absent.
		fingers.Remove(fingerId);
	}
}
