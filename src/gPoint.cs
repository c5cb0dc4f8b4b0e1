/*
 * Waypoint trigger for bot steering. Start caches the position of the object named "p" plus id.
 * When the player enters, car1's botPoint advances to id only if it equals id - 1, so the points
 * must be passed in order; botPT is then set to the cached position.
 */
using UnityEngine;
	
public class gPoint : MonoBehaviour {
	public Vector3 _pv = Vector3.zero;
	public int id;
	public bool on;
	// Use this for initialization
	void Start () {
		if (GameObject.Find("p"+id.ToString())!= null){
			_pv = GameObject.Find("p"+id.ToString()).transform.position;
		}
	}
	void OnTriggerEnter(Collider coll){
		if (coll.tag == "Player" && GameObject.Find("p"+id.ToString())!= null){
			on = true;
			Debug.Log("направление на точку ");
			Debug.Log(id);
			GameObject player = GameObject.Find("car1");
			if (player != null && player.GetComponent<CarController>().botPoint == id - 1){
				player.GetComponent<CarController>().botPoint = id;
				player.GetComponent<CarController>().botPT = _pv;
			}
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
