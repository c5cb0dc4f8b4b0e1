/*
 * Runs one game level. Start reads saved progress, instantiates that level's prefab, sets its
 * score and time targets, then pauses behind the tutorial screen. While unpaused, Update advances
 * the tt tick counter, counts the timer down, copies the pedal, gear and wheel controls into
 * public fields, and checks the level's win or lose rule. Win and Lose pause the game and switch
 * screens; Win also stores stars and progress in PlayerPrefs under keys that gLevels reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class gGame : MonoBehaviour {

	//переменные уровня
	private int p_currentLevel = 1;
	private int p_maxLevel = 6;
	/// <summary>
	/// Stored under "pelevel"; gLevels unlocks level buttons up to one past it.
	/// </summary>
	private int p_endedLevel;		//закончил последний пройденный уровень
	public int p_Score;
	private int p_ScoreNeed;

	private int p_Money;
	public int p_Time;
	private int p_TimeNeed;
	private int p_levelStars;
	/// <summary>
	/// Indexed by p_levelStars, which runs from 0 to 3, so it needs four sprites.
	/// </summary>
	public Sprite[] stars;
	private float myTimer;			//Таймер за уровень
	private bool pause;
	public string[] tutStr;

	/// <summary>
	/// Indexed by level number minus one.
	/// </summary>
	public GameObject[] level;		//Массив игровых уровней
	public GameObject player;

	/// <summary>
	/// Advances only while unpaused; the timer label updates every 5th tick and rules are checked
	/// every 30th.
	/// </summary>
	private int tt;

	//УПРАВЛЕНИЕ АВТО
	public bool moveTrans = true;
	public bool m_moveUp = true;


	public float moveUp;
	public float moveDown;
	public float moveRot;
	public GameObject screenGame;
	public GameObject screenPause;
	public GameObject screenWin;
	public GameObject screenLose;
	public GameObject screenTut;
	
	public GameObject textScore;
	public GameObject textTime;
	
	/// <summary>
	/// The pedals are 0 or 1 and the wheel runs from -1 to 1, all set in PlayerMove.
	/// </summary>
	public float m_lpedal;
	public float m_rpedal;
	public float m_wheel;

	private PedalLeft _m_pl;
	private PedalRight _m_pr;
	private Transmission _m_t;
	private WheelControl _m_wh;

	void Start() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Progress must be loaded first, because "pclevel" chooses which prefab LoadLevel
		// instantiates.
		LoadPlayerData();
		LoadLevel(p_currentLevel);

		// Overwrites the score loaded from prefs, so each level starts at 0.
		p_Score = 0;			// очки уровня
		p_TimeNeed = 300; 		// секунды
		myTimer = p_TimeNeed;	// таймер
		
		// Levels 1 and 4 have no score target; they end when no "Uroz" objects remain.
		if(p_currentLevel == 2){p_ScoreNeed = 185;}
		if(p_currentLevel == 3){p_ScoreNeed = 200;}
		if(p_currentLevel == 5){p_ScoreNeed = 125;}
		if(p_currentLevel == 6){p_ScoreNeed = 250; p_TimeNeed = 240; myTimer = p_TimeNeed; textTime.SetActive(true);}


		_m_pl = GetComponent<PedalLeft>();
		_m_pr = GetComponent<PedalRight>();
		_m_t = GetComponent<Transmission>();
		_m_wh = GetComponent<WheelControl>();
		Debug.Log("p_currentLevel@");
		Debug.Log(p_currentLevel);

		if(p_currentLevel == 2 ||
		   p_currentLevel == 3 ||
	   	   p_currentLevel == 5 ||
	   	   p_currentLevel == 6){
			textScore.GetComponent<Text>().text = "Score: " + p_Score.ToString() + "/" + p_ScoreNeed.ToString();
			}
			else{
			textScore.GetComponent<Text>().text = "Score: " + p_Score.ToString();
		}

		// Time.timeScale becomes 0, which also stops Transmission and WheelControl until something
		// calls SetPause(false).
		SetPause(true); 
		Tutorial();
	}
	void Tutorial(){
		screenTut.transform.FindChild("Title").GetComponent<Text>().text = "LEVEL " + p_currentLevel.ToString();
		screenTut.transform.FindChild("TitleSh").GetComponent<Text>().text = "LEVEL " + p_currentLevel.ToString();
		screenTut.transform.FindChild("Txt").GetComponent<Text>().text = tutStr[p_currentLevel-1];
		screenTut.transform.FindChild("TxtSh").GetComponent<Text>().text = tutStr[p_currentLevel-1];

	}
	void Update () {
		if (!pause) {
			tt +=1;
			
			TimerUpd(); // таймер
			PlayerController(); // Управление 
			CheckGameRules(p_currentLevel); // ПРоверяем уровень

		}
	}
	/// <summary>
	/// Example: myTimer 123.456 sets p_Time to 123 and the hundredths to 45, shown as "Time:
	/// 123:45".
	/// </summary>
	void TimerUpd(){
		if(p_currentLevel == 6){
			myTimer -= Time.deltaTime;
			if (myTimer <= 0){myTimer = 0;}
				
			if(tt%5 == 0){
				p_Time = (int)(myTimer);
				string ouput = string.Empty;
				int mil = (int)((myTimer%1)*100);
				ouput = p_Time.ToString()+ ":" + mil.ToString();
				textTime.GetComponent<Text>().text = "Time: " + ouput;
			}
		}else{
			myTimer -= Time.deltaTime;
			if (myTimer <= 0){myTimer = 0;}
			if(tt%5 == 0){
				p_Time = (int)(myTimer);
			}
		}
	}
				
	void CheckGameRules(int id){
		//ПРОВЕРЯЕМ УРОВЕНЬ
		if(tt%30 == 0){
		
			if(id==1 && GameObject.FindGameObjectsWithTag("Uroz").Length==0){
				Debug.Log("Level 1 completed");
				Win();
			}
			if(id==2 && p_Score>=p_ScoreNeed){ // Проверяем очки на уровне 2
				Debug.Log("Level 2 completed");
				Win();
			}
			if(id==3) {
				if(p_Score>=p_ScoreNeed){ // Проверяем очки на уровне 3
					Debug.Log("Level 3 completed");
					Win();
				}
				// botPoint is advanced by gPoint triggers as the bot passes points in order.
				if (GameObject.Find("car1").GetComponent<CarController>().botPoint == 32){
					Lose();
				}
			}
			if(id==4){// Уровень 4 собрал весь урожай
				if(GameObject.FindGameObjectsWithTag("Uroz").Length==0){
					Debug.Log("Level 4 completed");
					Win();
				}
			}
			if(id==5 && p_Score>=p_ScoreNeed){ // Проверяем очки на уровне 5
				Debug.Log("Level 5 completed");
				Win();
			}
			if(id==6){// Уровень 6
				if(p_Score>= p_ScoreNeed && p_Time > 0){
					Debug.Log("Level 6 completed");
					Win();	
				}
				// p_Time is refreshed only every 5th tick, so this check can lag the timer by a
				// few frames.
				if(p_Time <= 0){
					Lose();
				}
			}
		
		}
	}

	
	
	/// <summary>
	/// Read by gFarmUroz to skip scoring on level 3.
	/// </summary>
	public int GetLevel(){
		return p_currentLevel;
	}
	//Приминимаем очки урожая
	public void AddScore(int score){
		p_Score += score;
		Debug.Log(p_Score);
		if(p_currentLevel == 2 ||
		   p_currentLevel == 3 ||
	   	   p_currentLevel == 5 ||
	   	   p_currentLevel == 6){
			textScore.GetComponent<Text>().text = "Score: " + p_Score.ToString() + "/" + p_ScoreNeed.ToString();
			}
			else{
			textScore.GetComponent<Text>().text = "Score: " + p_Score.ToString();
		}
	}
	
	//ПЕРЕДАЧА И ПЕДАЛИ
	void PlayerController(){
		PlayerMove();
	}
	
	//ПЕРЕДАЧА И ПЕДАЛИ
	
	void PlayerMove(){
		m_moveUp = _m_t.moveUp;

		
		if (_m_pr.buttonState == PedalRight.ButtonState.Stay) {
			m_rpedal = 1;
		}else {m_rpedal = 0;}
		
		if (_m_pl.buttonState == PedalLeft.ButtonState.Stay) {
			m_lpedal = 1;
		}else {m_lpedal = 0;}
		
		// Example: Angle 15 with maxAngle 30 gives 0.5.
		m_wheel = _m_wh.Angle/_m_wh.maxAngle;
		
	}
	
	//Уровни
	void LoadLevel(int id){
		id = id - 1;
		// A level number outside the array instantiates nothing.
		if(id >= 0 && level.Length > id){
			Instantiate(level[id], Vector3.zero, Quaternion.Euler(Vector3.zero));
		}
	}
	//Переходим в меню уровней
	public void LoadMenu(){
		// Time.timeScale carries across scene loads, so it must be reset to 1 before leaving.
		SetPause(false);
		Application.LoadLevel(1);
	}
	//Переходим в меню уровней
	public void LoadLevelsMenu(){
		SetPause(false);
		Application.LoadLevel(1);
	}
	//Переходим обратно в игру
	public void ReloadLevel(){
		SetPause(false);
		Application.LoadLevel(2);
	}
	
	void Win(){
		Debug.Log("Finished level:");
		// Progress only moves forward; replaying an earlier level keeps the higher value.
		if(p_currentLevel > p_endedLevel){p_endedLevel = p_currentLevel;}
		Debug.Log(p_currentLevel);
		// Stars come from remaining seconds: 120 gives 3, 80 gives 2, 60 gives 1, and 40 gives 0.
		if(p_Time > 100){p_levelStars = 3;}
		else if(p_Time > 70){p_levelStars = 2;}
		else if(p_Time > 50){p_levelStars = 1;}
		else {p_levelStars = 0;}
		GameObject img = screenWin.transform.FindChild("stars").gameObject;
		if(img != null){
			img.GetComponent<Image>().sprite = stars[p_levelStars];
		}
		SetLevelStar(p_levelStars);

		SavePlayerData();
		screenWin.SetActive(true);
		screenPause.SetActive(false);
		screenGame.SetActive(false);
		SetPause(true);
	}
	
	void Lose(){
		Debug.Log("losed level:");
		Debug.Log(p_currentLevel);

		screenWin.SetActive(false);
		screenPause.SetActive(false);
		screenGame.SetActive(false);
		screenLose.SetActive(true);
		SetPause(true);
	}
	
	public void SetPause (bool state) {
		pause = state;
		if (pause) {Time.timeScale = 0;} 
		else {Time.timeScale = 1;}
		
	}
	public bool isPaused (){ return pause; }

	//ЗВЕЗДЫ УРОВНЯ
	int GetLevelStar(){
		int stars = 0;
		string nameLVL = "lvl" + p_currentLevel.ToString();
		if (PlayerPrefs.HasKey(nameLVL)){
			stars = PlayerPrefs.GetInt(nameLVL);
		}
		return stars;
	}
	/// <summary>
	/// Keeps the best result: with 2 stored, a new 1 is ignored and a new 3 replaces it.
	/// </summary>
	void SetLevelStar(int stars){
		int tmp_stars = 0;
		string nameLVL = "lvl" + p_currentLevel.ToString();
		if (PlayerPrefs.HasKey(nameLVL)){
			tmp_stars = PlayerPrefs.GetInt(nameLVL);
			if(tmp_stars<stars){
				PlayerPrefs.SetInt(nameLVL, stars);
				Debug.Log("saved stars: ");
				Debug.Log(stars);
			}
		}else{
			PlayerPrefs.SetInt(nameLVL, stars);
			Debug.Log("saved stars: ");
			Debug.Log(stars);
		}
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
