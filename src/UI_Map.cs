using UnityEngine;

public class UI_Map : MonoBehaviour {

	public RectTransform Map;	//map image. NightCity, DayCloudy, etc
	float MapSize;		//size of map, in pixels
	GameManager GM;	//to take some references from it

	public RectTransform[] GreenPoints;
	public RectTransform[] RedPoints;
	public RectTransform PlayerPoint;
	public RectTransform GreenFlagPoint;
	public RectTransform RedFlagPoint;
	public float[] Limits_X;			//leftmost - rightmost coordinate of active world in game
	public float[] Limits_Y;//upmost - downmost coordinate
	int i;

	public GameObject Player;			//red point always updating position
	public GameObject GreenFlag;		//flags (fire mission etc) are spawned in scene
	public GameObject RedFlag;

	// Use this for initialization
	void Start () {
		// Assumes a square map: both axes are scaled by the width.
		MapSize = Map.sizeDelta.x;					//any position on map could be literally converted from real one

		GM = GameManager.instance;

		// Normalized position between the limits times MapSize. With limits 0 to 1000 and MapSize
		// 500, world x 250 gives 125; y is negated because the map grows downward.
		GreenFlagPoint.anchoredPosition = new Vector2 (1 - (Limits_X [1] - GreenFlag.transform.position.x) / (Limits_X [1] - Limits_X [0]),
			-(Limits_Y [1] - GreenFlag.transform.position.z) / (Limits_Y [1] - Limits_Y [0])) * MapSize;
		RedFlagPoint.anchoredPosition = new Vector2 (1 - (Limits_X [1] - RedFlag.transform.position.x) / (Limits_X [1] - Limits_X [0]),
			-(Limits_Y [1] - RedFlag.transform.position.z) / (Limits_Y [1] - Limits_Y [0])) * MapSize;
	}
}
