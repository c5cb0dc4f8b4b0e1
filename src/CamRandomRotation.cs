/*
 * On each enable, sets a random local rotation with pitch between 15 and 85 degrees, yaw between
 * −50 and 50 degrees, and no roll.
 */
using UnityEngine;

public class CamRandomRotation : MonoBehaviour {

	Vector3 From=new Vector3(15f,-50f,0);
	Vector3 To=new Vector3(85f,50f,0);
	void OnEnable()
    {
		transform.localEulerAngles=new Vector3(Mathf.Lerp(From.x,To.x,Random.Range(0f,1f)),
		                                   Mathf.Lerp(From.y,To.y,Random.Range(0f,1f)),
		                                   Mathf.Lerp(From.z,To.z,Random.Range(0f,1f)));
	}
}
