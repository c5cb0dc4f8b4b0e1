/*
 * Keeps a random set of photo points active away from the helicopter. Start disables every
 * PhotoPoint-tagged object, enables six of them, and opens the map with the game paused. Each
 * photo passes its point to ConsumePoint, which disables it and tops the set up when four or fewer
 * remain.
 */
using UnityEngine;

public class PhotoMissionGenerator : MonoBehaviour {

    private static PhotoMissionGenerator _instance;

    public static PhotoMissionGenerator instance {
        get
        {
            if(_instance==null)
            {
                _instance=FindObjectOfType<PhotoMissionGenerator>();
            }
            return _instance;
        }
    }

    private Transform playerTr;

    public GameObject[] possiblePoints;

    private int i;

    private float minDistanceToPlayer=4000;

    private int infinityBlocker;

    private int ActivePointsAmount;

    public GameObject map;

    private void FindAndDisableAllPoints()
    {
        // FindGameObjectsWithTag returns only active objects, so points must start active; the
        // cached array still holds them after they are disabled.
        possiblePoints=GameObject.FindGameObjectsWithTag("PhotoPoint");
        for (int i = 0; i < possiblePoints.Length; i++)
        {
            possiblePoints[i].SetActive(false);
        }
    }

    public void SpawnNewPoints(int amount)
    {
        infinityBlocker = 0;
        int spawnedPointsAmount=0;
        while(spawnedPointsAmount<amount)
        {
            infinityBlocker++;
            // After 1000 attempts, the loop is forced to end by setting the counter past any
            // requested amount.
            if(infinityBlocker>1000)
            {
                Debug.LogError("Can't find enough photo points");
                Debug.DebugBreak();
                spawnedPointsAmount=10000;
            }
            i=Random.Range(0,possiblePoints.Length);
            if(!possiblePoints[i].activeSelf)
            {
                // This is a squared-distance test: the value 4000 rejects points closer than about
                // 63 units to the helicopter.
                if((possiblePoints[i].transform.position-playerTr.position).sqrMagnitude>minDistanceToPlayer)
                {
                    possiblePoints[i].SetActive(true);
                    ActivePointsAmount++;
                    spawnedPointsAmount++;
                }else
                {
                    Debug.Log("Too close"+possiblePoints[i]);
                }
            }
        }
    }

    public void ConsumePoint(GameObject ConsumedPoint)
    {
        for (int i = 0; i < possiblePoints.Length; i++)
        {
            if(ConsumedPoint==possiblePoints[i])
            {
                ConsumedPoint.SetActive(false);
                ActivePointsAmount--;
            }
        }
        if(ActivePointsAmount<=4)
        {
            // Random.Range on ints excludes its upper bound, so one to four points are added.
            SpawnNewPoints(Random.Range(1,5));
        }
    }


	void Start () {
		playerTr=ChopperControls.instance.transform;
        FindAndDisableAllPoints();
        SpawnNewPoints(6);
        ShowMap();
    }

    public void ShowMap()
    {
        map.SetActive(true);
        MenuManagerCity.instance.SetPause(true);
    }



    // Update is called once per frame
    void Update () {
	
	}
}
