/*
 * Level selection screen. It reads saved progress from PlayerPrefs and paints each button as
 * locked, open, or showing the stars already earned. LoadGame writes the chosen level to "pclevel"
 * and loads scene 2, where gGame reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class gLevels : MonoBehaviour {

	//переменные уровня
	private int p_currentLevel = 1;
	private int p_maxLevel = 6;
	private int p_endedLevel;
	private int p_Score;
	private int p_Money;

	public Sprite blocked;
	public Sprite[] star;
	public GameObject[] btn;
	public GameObject load;

	void Start() {
		LoadPlayerData();

		Debug.Log("Ended levels: ");
		Debug.Log(p_endedLevel);
		// Requires btn to hold p_maxLevel buttons.
		UpdateStars(p_maxLevel);
	}
	
	void UpdateStars(int n){
		for (int i = 0; i<n; i++ ){

			// Button i stands for level i+1. With p_endedLevel 2, buttons 0 and 1 show stored
			// stars, button 2 is open with star[0], and buttons 3 and above are locked with
			// star[4], so star needs five sprites.
			if(i > p_endedLevel){ // блокирует если уровень выше пройденного на 1
				btn[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[4];
				btn[i].transform.FindChild("Image/num").gameObject.SetActive(false);
				// Button Image
				btn[i].GetComponent<Image>().sprite = blocked;
			}else if(i == p_endedLevel){ 
				btn[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[0];
			}else{
				int lvlStars = 0;
				string nameLVL = "lvl" + (i+1).ToString();
				if (PlayerPrefs.HasKey(nameLVL)){
					lvlStars = PlayerPrefs.GetInt(nameLVL);
				}
				
				// Only stored values from 0 to 3 change the sprite; any other value leaves it as
				// it is.
				if(lvlStars >= 0 && lvlStars < 4){
					btn[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[lvlStars];
				}
			}
		}
	}

	public void LoadGame(int id){
		// id is a 1-based level number; at most one level past the last completed one can be
		// started, matching the single open button.
		if(id <= p_endedLevel + 1){
			p_currentLevel = id;
			SavePlayerData();
			load.SetActive(true);
			Application.LoadLevel(2);
		}
	}
	
	public void LoadMenu(){
		Application.LoadLevel(0);
	}
	
	//СОХРАНЕНИЕ ДАННЫХ ПЛЕЕРА
	void LoadPlayerData(){
		if (PlayerPrefs.HasKey("pclevel")){
			p_currentLevel = PlayerPrefs.GetInt("pclevel");
		}
		if (PlayerPrefs.HasKey("pelevel")){
			p_endedLevel = PlayerPrefs.GetInt("pelevel");
		}
		if (PlayerPrefs.HasKey("pscore")){
			p_Score = PlayerPrefs.GetInt("pscore");
		}
		if (PlayerPrefs.HasKey("pmoney")){
			p_Money = PlayerPrefs.GetInt("pmoney");
		}
	}
	void SavePlayerData(){
		PlayerPrefs.SetInt("pclevel", p_currentLevel);
		PlayerPrefs.SetInt("pelevel", p_endedLevel);
		PlayerPrefs.SetInt("pscore", p_Score);
		PlayerPrefs.SetInt("pmoney", p_Money);
		PlayerPrefs.Save();
	}
}
