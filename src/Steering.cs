using UnityEngine;

/// <summary>
/// This behaviour has no logic, so attaching it changes nothing.
/// </summary>
public class Steering : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
