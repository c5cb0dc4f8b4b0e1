/*
 * Orbit camera driven by drags on a full-screen control. In LateUpdate the first owned touch
 * changes yaw and pitch, pitch is clamped, and the camera is placed distance units behind target
 * along that rotation.
 */
using UnityEngine;

public class OrbitView : Control {
	
	public Transform target;
	public float distance = 10.0f;

	public float xSpeed;
	public float ySpeed;
	
	public float yMinLimit;
	public float yMaxLimit;

	Transform tform;
	
	float x;
	float y;
		
	protected override void Start()
	{
		base.Start();
		ControlRect = new Rect(0, 0, Screen.width, Screen.height);
		
		tform = transform;
		
		x = tform.eulerAngles.y;
		y = tform.eulerAngles.x;
	}
	
	void LateUpdate () 
	{
		if (target) 
		{

			if (hasTouches)
			{
				Touch touch = GetTouch(0);
				x += touch.deltaPosition.x * xSpeed * 0.02f;
				y -= touch.deltaPosition.y * ySpeed * 0.02f;	
			}

			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
		
			transform.rotation = rotation;
			transform.position = position;
		}
	}

	float ClampAngle (float angle, float min, float max) 
	{
		// Wraps once into -180 to 180 before clamping. Example: 350 becomes -10.
		if (Mathf.Abs(angle) > 180.0f){
			angle -= 360.0f * Mathf.Sign(angle);
		}

		return Mathf.Clamp (angle, min, max);
	}
}
