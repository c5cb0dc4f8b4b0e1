/*
 * Places minimap markers on a UI canvas by mapping world X and Z linearly onto anchored positions
 * every frame. On enable it collects the active mission points, and Update moves each marker onto
 * its point or parks it off-screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasMap : MonoBehaviour {

	public RectTransform GreenFlagPoint;	//point in canvas
	public RectTransform[] RedFlagPoint;	
	public float dx, dy, kx, ky;
	public GameObject GreenFlag;	//red point always updating position
	public GameObject[] RedFlag;

	private void OnEnable()
	{
		// Active points are packed at the front of RedFlag: with five possible points and three
		// active, slots 0 to 2 are filled and slots 3 and 4 stay null, so Update sends their
		// markers to -9999.
		int index = 0;
		RedFlag = new GameObject[PhotoMissionGenerator.instance.possiblePoints.Length];
		for (int i = 0; i < PhotoMissionGenerator.instance.possiblePoints.Length; i++)
		{
			if (PhotoMissionGenerator.instance.possiblePoints[i].activeSelf)
			{
				RedFlag[index] = PhotoMissionGenerator.instance.possiblePoints[i];
				index++;
			}
		}
	}

    void Update () {
		// Each axis is scale plus offset; for example kx 0.5, dx 10 and world x 100 give anchored
		// x 60.
		GreenFlagPoint.anchoredPosition = new Vector2 (kx * GreenFlag.transform.position.x + dx, ky * GreenFlag.transform.position.z + dy);

		for (int i = 0; i < RedFlagPoint.Length; i++)
		{
			if (RedFlag[i] != null)
			{
				RedFlagPoint[i].anchoredPosition = new Vector2(kx * RedFlag[i].transform.position.x + dx,
				ky * RedFlag[i].transform.position.z + dy);
				}
				else
				{
					if (RedFlagPoint[i] != null)
					{
						RedFlagPoint[i].anchoredPosition = new Vector2(-9999, -9999);
					}
				}
		}

		// Canvas Z rotation follows the negated world yaw, so the marker turns with the object's
		// heading.
		GreenFlagPoint.transform.eulerAngles = new Vector3 (0,0,-GreenFlag.transform.eulerAngles.y);
	}
}
