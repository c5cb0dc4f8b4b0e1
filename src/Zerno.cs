/*
 * Falling object whose downward speed eases from 2 to 0.5 units per second over 1.5 s.
 */
using UnityEngine;

public class Zerno : MonoBehaviour {
    public int score = 0;
    private float dist = 0;
	// Update is called once per frame
	void Update () {
        transform.position += new Vector3(0, (-2f + dist) * Time.deltaTime, 0);
        dist += Time.deltaTime;
        if(dist > 1.5f)
        {
            dist = 1.5f;
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        // A ZernoM hit adds score; any other non-Zerno collider destroys it without scoring, so
        // grains pass through each other.
        if (coll.tag == "ZernoM")
        {
            Debug.Log("add!");
            GameObject.Find("Camera").GetComponent<gGame>().AddScore(score);
            Destroy(gameObject);
        }
        else if (coll.tag != "Zerno")
        {
            Destroy(gameObject);
        }
    }
}
