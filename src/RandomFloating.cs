/*
 * Makes an object drift around its starting position, picking a new random target within half a
 * unit per axis every 0.3 to 1.5 seconds.
 */
using UnityEngine;

public class RandomFloating : MonoBehaviour 
{
	private Transform tr;
	private Vector3 DefaultPos;
	private Vector3 TargetPos;
	private float Timer;

	void Start ()
	{
		tr = transform;		
		DefaultPos = tr.position;
		TargetPos = DefaultPos;
	}
	
	void Update () 
	{
		// Lerping by deltaTime covers a fraction of the remaining gap each frame, so motion eases
		// in toward the target.
		tr.position = Vector3.Lerp(tr.position, TargetPos, Time.deltaTime);

		if (Timer < Time.time)
		{
			TargetPos = DefaultPos + new Vector3(Random.Range(-1f, 1f) , Random.Range(-1f, 1f) , Random.Range(-1f, 1f)) * 0.5f; 
			Timer = Time.time + Random.Range(0.3f, 1.5f);
		}			
	}
}
