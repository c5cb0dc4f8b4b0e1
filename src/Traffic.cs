using UnityEngine;

public class Traffic : MonoBehaviour {

	//////////////////////////////////////////////////////////////////////////
	/// Spawn civil cars at random wp[] from CriminalPrefab ///
	//////////////////////////////////////////////////////////////////////////

	GameObject NPC; //to instantiate bots. Not child to avoid moving to far from city
	public GameObject[] CriminalPrefab;
	public WP[] wp; 
	Transform CamTrans;
	bool doesNotSpawnedYet; //is this wp not instantiated?
	int infinityBreaker = 0; //(spend no more than 100 iterations to instantiate car)
	int lostCars = 0;
	float Timer;

    static Traffic _instance;
	public static Traffic instance{
		get{
			if (_instance == null) { _instance = FindObjectOfType<Traffic> (); }
			return _instance;
		}
	}
	void Start () {
		CamTrans = Camera.main.transform;	
		wp = FindObjectsOfType<WP> ();
		// Initial traffic: 20 spawn attempts; each failed attempt is retried later through
		// lostCars.
		for (int i = 0; i < 20; i++) {
			SpawnRandomNPC ();
		}
	}

	void Update () {
		if (lostCars > 0) {
			if (Timer < Time.time) {
				// Failed spawns are retried at most once per second so a crowded view does not
				// stall frames.
				SpawnRandomNPC ();
				lostCars--;
				Timer = Time.time + 1;
			}
		}
	}

	public void SpawnRandomNPC(){
        doesNotSpawnedYet = true;
        infinityBreaker = 0;
        while (doesNotSpawnedYet) {
            int index = Random.Range (0, wp.Length);
            infinityBreaker++;
            Vector2 v = new Vector2 (CamTrans.position.x - wp [index].transform.position.x, CamTrans.position.z - wp [index].transform.position.z);
		    // Only waypoints within about 224 units horizontally of the camera (sqrMagnitude
		    // 50000) are used.
		    if (v.sqrMagnitude < 50000) {

                // Skips waypoints almost straight ahead of the camera so cars do not appear in
                // plain view.
                if (Vector3.Dot((wp[index].transform.position - CamTrans.position).normalized, CamTrans.forward) < 0.8f){


                    //instantiate child of CriminalPrefab
                    NPC = Instantiate(CriminalPrefab[Random.Range(0, CriminalPrefab.Length)], wp[index].transform.position, Quaternion.identity);
                    NPC.GetComponent<Car>().current_wp = wp[index].transform;
                    NPC.GetComponent<Car>().botType = Car.BotType.Civil;
                    NPC.name = "CarBotCivil";
                    NPC.tag = "CanDamage";
                    NPC.GetComponent<CriminalStats>().MyTube.SetActive(false);
                    // Removing CriminalStats turns the prefab into a plain civilian car.
                    Destroy(NPC.GetComponent<CriminalStats>()); //If civilian weren't destroyed by police would be more easy
                    doesNotSpawnedYet = false;
				}
            }

			// After 100 random tries the spawn is given up and counted for a later retry instead
			// of looping forever.
			if (infinityBreaker > 100) {
				Debug.LogError ("Can't spawn car");
				lostCars++;
				doesNotSpawnedYet = false;
			}
		}
	}
}
