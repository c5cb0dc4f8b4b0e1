using UnityEngine;

/// <summary>
/// Sets inBrakeZone while a collider with a Car is inside. The bool test uses Unity's
/// destroyed-object check.
/// </summary>
public class breakzone : MonoBehaviour
{
	
	void OnTriggerEnter(Collider coll)
	{
		if(coll.GetComponent<Car>()){
			coll.GetComponent<Car>().inBrakeZone = true;
		}
		
	}
	void OnTriggerExit (Collider coll)
	{
		if(coll.GetComponent<Car>()){
			coll.GetComponent<Car>().inBrakeZone = false;
		}
	}
}
