/*
 * Runs one level of the game. On Start it restores saved progress from PlayerPrefs, spawns the
 * current level's prefab, sets the time and score targets, and pauses behind the tutorial screen.
 * While unpaused, Update counts down a timer, and every 30th frame it checks that level's win or
 * lose rule, which calls Win or Lose. Win grades the remaining time into stars, keeps the best
 * star count per level, saves progress and pauses on the win screen; Lose only swaps screens and
 * pauses. Pausing sets Time.timeScale to 0 or 1, and the menu buttons unpause before loading
 * scenes by build index.
 */
using UnityEngine;
using UnityEngine.UI;

public class gGame : MonoBehaviour {
	//--sprite area
	public Sprite[] stars;
	public string[] tutStr;
	//--level management
	int p_currentLevel=1;
	[SerializeField] int p_endedLevel;
	public int p_Score=0;
	int p_ScoreNeed=0;
	int p_Money;
	public int p_Time=0;
	int p_TimeNeed=0;
	int p_levelStars=0;

	int p_maxLevel=6;
	float myTimer;
	bool pause;

	//--object area
	public GameObject[] level;
	public GameObject player;
	int frameCount;
    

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

	public bool moveTrans = true;

	public float m_lpedal;
	public float m_rpedal;
	public float m_wheel;
	public bool m_moveUp = true;
	//--------
	void Start() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		   LoadPlayerData();
		// LoadPlayerData has to run first because it may replace p_currentLevel from the pclevel
		// key.
		LoadLevel(p_currentLevel);

		// The score is reset after loading, so a saved pscore never carries over into the level.
		p_Score=0;

		//--set needed time
		
		p_TimeNeed=300;
		// The timer starts at 300 seconds on every level except 6, which resets it to 240 below;
		// only level 6 displays it and can lose on it.
		myTimer=p_TimeNeed;

        //--set needed score
        if (p_currentLevel==2)
            p_ScoreNeed=185;
		if (p_currentLevel==3)
			p_ScoreNeed=200;
		if (p_currentLevel==5)
			p_ScoreNeed=125;
		if (p_currentLevel==6)
		{
			p_ScoreNeed=250;
			p_TimeNeed=240;
			myTimer=p_TimeNeed;
			textTime.SetActive(true);
		}


		Debug.Log ("p_currentLevel@");
		Debug.Log (p_currentLevel);
		// Only the score-target levels 2, 3, 5 and 6 show the target. AddScore repeats this same
		// check, so the two must change together.
		if (p_currentLevel == 2 || p_currentLevel == 3 || p_currentLevel == 5 || p_currentLevel == 6) 
		{
			textScore.GetComponent<Text> ().text = "Score: " + p_Score.ToString () + "/" + p_ScoreNeed.ToString ();
			
		} else {
			textScore.GetComponent<Text> ().text = "Score: " + p_Score.ToString ();
		}

		// The level starts frozen with timeScale 0 behind the tutorial screen; play begins only
		// when something calls the public SetPause(false).
		SetPause(true);
		Tutorial ();
	}
	//--------
	void Tutorial() {
		screenTut.transform.Find ("Title").GetComponent<Text> ().text = "LEVEL "+p_currentLevel.ToString ();
		screenTut.transform.Find ("TitleSh").GetComponent<Text> ().text = "LEVEL " + p_currentLevel.ToString ();
		// tutStr is indexed by level minus one, so level 6 reads tutStr[5].
		screenTut.transform.Find ("Txt").GetComponent<Text> ().text = tutStr[p_currentLevel-1];
		screenTut.transform.Find ("TxtSh").GetComponent<Text> ().text = tutStr[p_currentLevel-1];
	}
	//--------
	
	void Update()
	{
		if (!pause) {

			// frameCount counts unpaused frames only. It throttles the time display to every 5th frame
			// and the rule checks to every 30th.
			frameCount++;
			TimerUpd ();
			PlayerController();
			CheckGameRules (p_currentLevel);
		}
	}

	void TimerUpd() 
	{
		// Both branches count down and clamp at 0 the same way; only level 6 also refreshes the
		// on-screen time.
		if (p_currentLevel == 6) {
			myTimer -= Time.deltaTime;
			if (myTimer <= 0)
				myTimer = 0;

			if (frameCount % 5 == 0) {
				p_Time = (int)myTimer;
				// The fraction becomes hundredths with no zero padding, so a myTimer of 12.0625
				// shows as 12:6.
				int hundredths = (int)(myTimer % 1f * 100);
				string sm = p_Time.ToString () + ":" + hundredths.ToString ();
				textTime.GetComponent<Text> ().text = "Time: " + sm;
			}

		} else {
			myTimer -= Time.deltaTime;
			if (myTimer <= 0)
				myTimer = 0;

			if (frameCount % 5 == 0) 
			{
				p_Time = (int)myTimer;
			}
		}
	}

    void CheckGameRules(int id)
    {
		// Because frameCount only counts unpaused frames, rules are checked about twice a second
		// at 60 fps, and a win can register up to 29 frames after its condition is met.
		if (frameCount % 30==0) 
		{
			//-Level 1
			if (id == 1) 
			{
				// Levels 1 and 4 are won once no object tagged Uroz remains; each check searches
				// the whole scene.
				if (GameObject.FindGameObjectsWithTag ("Uroz").Length == 0) {
					Debug.Log ("Level 1 completed");
					Win ();
				}
			}

			//-Level 2
			if (id == 2) 
			{
				if (p_Score >= p_ScoreNeed) {
					Debug.Log ("Level 2 completed");
					Win ();
				}
			}

			//-Level 3
			if (id == 3) 
			{
				if (p_Score >= p_ScoreNeed) {
					Debug.Log ("Level 3 completed");
					Win ();
				}
				// Level 3 is lost when car1's botPoint reaches 32, with gPoint triggers advancing
				// it. GameObject.Find returns null without a car1, so this level needs one in the
				// scene.
				if (GameObject.Find ("car1").GetComponent<CarController> ().botPoint == 32)
				{
					Lose ();
				}
			}

			//-Level 4
			if (id == 4) 
			{
				if (GameObject.FindGameObjectsWithTag ("Uroz").Length == 0) {
					Debug.Log ("Level 4 completed");
					Win ();
				}
			}

			//-Level 5
			if (id == 5) 
			{
				if (p_Score >= p_ScoreNeed) {
					Debug.Log ("Level 5 completed");
					Win ();
				}
			}

			//-Level 6
			if (id == 6) 
			{
				// p_Time is refreshed only every 5th frame, so it can trail myTimer. The win
				// requires time above 0 and the loss requires 0 or less, so one check can never
				// trigger both.
				if (p_Score >= p_ScoreNeed && p_Time>0) {
					Debug.Log ("Level 6 completed");
					Win ();
				}
				if (p_Time <= 0) 
				{
					Lose ();
				}
			}
		}
    }

	public int GetLevel() 
	{
		return p_currentLevel;
	}

	public void AddScore(int score) 
	{
		p_Score+=score;

        Debug.Log(p_Score);

        if (p_currentLevel == 2 || p_currentLevel == 3 || p_currentLevel == 5 || p_currentLevel == 6) 
		{
			textScore.GetComponent<Text> ().text = "Score: " + p_Score.ToString () + "/" + p_ScoreNeed.ToString ();

		} else {
			textScore.GetComponent<Text> ().text = "Score: " + p_Score.ToString ();
		}
	}

	void PlayerController()
	{
    }

    void LoadLevel(int id)
    {
        id -= 1;
		// Level numbers start at 1. An id outside the prefab array spawns nothing, for example
		// level 7 with six prefabs.
		if (id >= 0 && level.Length > id)
			Instantiate (level[id], Vector3.zero, Quaternion.Euler (Vector3.zero));
    }

	public void LoadMenu()
	{
		SetPause(false);
		// Scenes load by build index: both menu buttons go to scene 1 and the reload goes to scene
		// 2.
		Application.LoadLevel (1);
	}

	public void LoadLevelsMenu()
	{
		SetPause(false);
		Application.LoadLevel (1);
	}

	public void ReloadLevel()
	{
		SetPause(false);
		Application.LoadLevel (2);
	}

	void Win()
	{
		Debug.Log ("Finished level:");

		// p_endedLevel only ever rises, so it holds the highest level finished.
		if (p_currentLevel > p_endedLevel)
			p_endedLevel=p_currentLevel;

		Debug.Log (p_currentLevel);

		// Stars come from the remaining whole seconds: 120 gives 3, 80 gives 2, 60 gives 1, and 50
		// or less gives 0. The stars array therefore needs sprites at indexes 0 to 3.
		if (p_Time > 100)
			p_levelStars = 3;
		else if (p_Time > 70)
			p_levelStars = 2;
		else if (p_Time > 50)
			p_levelStars = 1;
		else
			p_levelStars = 0;

		GameObject ss = screenWin.transform.Find ("stars").gameObject;
		if (ss != null)
		{
			ss.GetComponent<Image> ().sprite = stars [p_levelStars];
		}

		SetLevelStar (p_levelStars);
		// p_currentLevel is saved unchanged; nothing in this class moves it to the next level.
		SavePlayerData ();
		screenWin.SetActive (true);
		screenPause.SetActive (false);
		screenGame.SetActive (false);

		SetPause(true);
	}

	void Lose()
	{
		Debug.Log ("losed level:");
		Debug.Log (p_currentLevel);

		screenWin.SetActive (false);
		screenPause.SetActive (false);
		screenGame.SetActive (false);
		screenLose.SetActive (true);

		SetPause(true);
	}

	public void SetPause(bool state)
	{
		pause = state;
		if (pause) {
			// A timeScale of 0 makes Time.deltaTime 0 and stops FixedUpdate, so the countdown and
			// physics halt while paused.
			Time.timeScale = 0f;
		} else {
			Time.timeScale = 1f;
		}
	}

	public bool isPaused()
	{
		return pause;
	}

	int GetLevelStar()
	{
		// Returns the stored stars for the current level, or 0 if none were ever saved.
		int levStars=0;
		string skey="lvl" + p_currentLevel.ToString ();
		if (PlayerPrefs.HasKey (skey)) {
			levStars = PlayerPrefs.GetInt (skey);
		}
		return levStars;
	}

	void SetLevelStar(int stars)
	{
		int levStars=0;
		string skey="lvl" + p_currentLevel.ToString ();
		// Keeps the best result per level under the key lvl plus the level number, for example
		// lvl3; a lower star count never overwrites a higher one.
		if (PlayerPrefs.HasKey (skey)) 
		{
			levStars = PlayerPrefs.GetInt (skey);
			//-new star load
			if (levStars < stars) {
				PlayerPrefs.SetInt (skey, stars);
				Debug.Log ("saved stars: ");
				Debug.Log (stars);
			}
		} else {
			PlayerPrefs.SetInt (skey, stars);
			Debug.Log ("saved stars: ");
			Debug.Log (stars);
		}
	}

	//-------------Прогресс
	void LoadPlayerData()
	{
		// Each value is read only when its key exists, so a first run keeps the field defaults,
		// such as level 1.
		if (PlayerPrefs.HasKey ("pclevel"))
			p_currentLevel=PlayerPrefs.GetInt ("pclevel");

		if (PlayerPrefs.HasKey ("pelevel"))
			p_endedLevel=PlayerPrefs.GetInt ("pelevel");

		if (PlayerPrefs.HasKey ("pscore"))
			p_Score=PlayerPrefs.GetInt ("pscore");

		if (PlayerPrefs.HasKey ("pmoney"))
			p_Money=PlayerPrefs.GetInt ("pmoney");
	}

	void SavePlayerData()
	{
		// Writes the same four keys that LoadPlayerData reads and flushes them to disk with Save.
		PlayerPrefs.SetInt ("pclevel", p_currentLevel);
		PlayerPrefs.SetInt ("pelevel", p_endedLevel);
		PlayerPrefs.SetInt ("pscore", p_Score);
		PlayerPrefs.SetInt ("pmoney", p_Money);
		PlayerPrefs.Save ();
	}

}
