using UnityEngine;

/// <summary>
/// Empty collision handler; cargo contact with the ground triggers nothing from this script.
/// </summary>
public class CargoHitTheGround : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter()
    {
    }
}
