/*
 * Turns a 3D arrow toward the current target. SetTarget picks the selected fire when a mission is
 * taken, or hides the mesh when none is, and ToTheBase points it at the base.
 */
using UnityEngine;

public class UI_PointingArrow : MonoBehaviour {
	public Transform BaseTr;
	GameManager GM;
	Transform pltr;

	public Transform nearestTarget;
	float distToNearest;
	float tempDist;
	public MeshRenderer meshRend;
	public GameObject Tube;
	float TargetTimer = 5;
	// Use this for initialization
	void Start () {
		GM = GameManager.instance;
		pltr = GM.Player.transform;
		SetTarget ();
	}

	public void ToTheBase(){
		nearestTarget = BaseTr;
	}

	public void SetTarget(){

		// Statuses other than notTaken and taken leave the renderer and the target unchanged;
		// notTaken only hides the mesh, so the arrow keeps turning toward its previous target.
		switch (FireMissionGenerator.instance.missionStatus) {

		case FireMissionGenerator.MissionStatus.notTaken:
			meshRend.enabled = false;
			break;
		case FireMissionGenerator.MissionStatus.taken:
			meshRend.enabled = true;
			nearestTarget = FireMissionGenerator.instance.SelectedFireSingle.transform;
			break;
		}
	}

	// Update is called once per frame
	void Update () {
		if (nearestTarget != null) {
			// The direction is measured from the player rather than from the arrow, and it eases
			// in through a deltaTime slerp.
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (nearestTarget.position - pltr.position), Time.deltaTime);
		}
	}
}
