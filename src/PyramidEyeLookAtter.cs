/*
 * Turns this object every frame to face the main camera, which is found once at Start.
 */
using UnityEngine;

public class PyramidEyeLookAtter : MonoBehaviour {

	private Transform tr;
	private Transform CamTransform;


	void Start () {
		tr=transform;
		CamTransform=Camera.main.transform;
	}

	void Update () {
		tr.LookAt(CamTransform);
	}
}
