/*
 * Holds the session's game state, player progress and UI hooks as a lazily found singleton, and
 * persists progress through PlayerPrefs. LoadPlayerData reads saved values into playerInfo and
 * sets up the PlayerController on the same object, including upgrade-based maxima and the tutorial
 * pause. SavePlayerData writes the values back and raises MaxOpenLevel. ChangeState, Win and Lose
 * switch the state and time scale, and the level methods save before reloading scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public enum GameState
	{
		Play,
		Pause,
		Win,
		Lose
	}

	[System.Serializable]
	public struct PlayerData
	{
		public int XP;

		public int PLEVEL;

		public int PHEALTH;

		public int PENERGY;

		public int PFOOD;

		public int MyAlly;

		public int MyChildren;

		public int allyAmount;

		public int childAmount;

		public int xpCurrency;

		public int LevelCurrent;

		public int LevelEnded;

		public int GameMode;
	}

	private static GameManager _instance;

	private int tutor;

	public GameObject screenGame;

	public GameObject screenPause;

	public GameObject screenWin;

	public GameObject screenLose;

	public GameObject TextTowerAttack;

	public GameObject bntGold;

	public GameState gameState;

	public GameObject PL;

	public string gameURL;

	public Text CurrentLoseMoney;

	public bool isPause;

	public Vector2 JoyPos;

	private int pauseCounter;

	private int mapCounter;

	public PlayerData playerInfo;

	public Text CurrencyText;

	public Image xpBar;

	public GameObject totObj;

	private PlayerType playerType;

	/// <summary>
	/// Returns the cached instance, else the first GameManager in the scene, else a new object with
	/// one added; a GameManager created that way has none of its screens or texts assigned.
	/// </summary>
	public static GameManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<GameManager>();
				if (_instance == null)
				{
					GameObject go = new GameObject("GameManager");
					_instance = go.AddComponent<GameManager>();
				}
			}
			return _instance;
		}
	}

	private void Awake()
	{
		// Loading runs after ChangeState("Play"), so its state, "Pause" under the tutorial, remains.
		ChangeState("Play");
		LoadPlayerData();
		PlayerController.Instance.PlayerHunterModeOff();
	}

	public void AddMoney(int value)
	{
		playerInfo.xpCurrency += value;
		PlayerPrefs.SetInt("xpCurrency", playerInfo.xpCurrency);
	}

	public void IsPauseTrue()
	{
		isPause = true;
	}

	public void IsPauseFalse()
	{
		isPause = false;
	}

	public void SetJoy(Vector2 v)
	{
		JoyPos = v;
	}

	private void Update()
	{
		// Code that sets timeScale to 0 without setting isPause is undone on the next frame, with
		// audio volume restored as well.
		if (Time.timeScale == 0f && !isPause)
		{
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
		}
		CurrencyText.text = playerInfo.xpCurrency.ToString();
		// The XP needed grows by 250 per level: at PLEVEL 1 the bar fills over 500 XP, so 250 XP
		// shows half.
		xpBar.fillAmount = (float)playerInfo.XP / (250 + playerInfo.PLEVEL * 250);
	}

	public void AdsCounter(string type)
	{
		// Across calls the pause counter cycles 1, 2, 0 and the map counter cycles 1, 2, 3, 4, 0.
		if (type == "Pause")
		{
			pauseCounter++;
			if (pauseCounter > 2)
			{
				pauseCounter = 0;
			}
		}
		if (type == "Map")
		{
			mapCounter++;
			if (mapCounter > 4)
			{
				mapCounter = 0;
			}
		}
	}

	/// <summary>
	/// Only Play resumes time. The other three states freeze it and set isPause, so Update does not
	/// restore it. Unknown names only log a warning.
	/// </summary>
	public void ChangeState(string state)
	{
		switch (state)
		{
		case "Play":
			gameState = GameState.Play;
			Time.timeScale = 1f;
			isPause = false;
			break;
		case "Pause":
			gameState = GameState.Pause;
			Time.timeScale = 0f;
			isPause = true;
			break;
		case "Win":
			gameState = GameState.Win;
			Time.timeScale = 0f;
			isPause = true;
			break;
		case "Lose":
			gameState = GameState.Lose;
			Time.timeScale = 0f;
			isPause = true;
			break;
		default:
			Debug.LogWarning("STATE NOT FOUND!");
			break;
		}
	}

	public void LoadMenu(int lvls)
	{
		// The two branches differ only in the saved lvls flag, 0 or 1; progress is saved and time
		// restored before the menu scene loads.
		if (lvls == 0)
		{
			PlayerPrefs.SetInt("lvls", 0);
			SavePlayerData();
			Time.timeScale = 1f;
			SceneManager.LoadScene("menu");
		}
		else
		{
			PlayerPrefs.SetInt("lvls", 1);
			SavePlayerData();
			Time.timeScale = 1f;
			SceneManager.LoadScene("menu");
		}
	}

	public void LoadLevel(int sceneId)
	{
		SceneManager.LoadScene(sceneId);
	}

	/// <summary>
	/// Clears the currency, upgrade, skill and skin keys and the egg flags that Nest stores under
	/// its object names, then reloads the game scene. Level progress keys are kept.
	/// </summary>
	public void LevelRestart()
	{
		PlayerPrefs.DeleteKey("xpCurrency");
		PlayerPrefs.DeleteKey("healthLvl");
		PlayerPrefs.DeleteKey("agilityLvl");
		PlayerPrefs.DeleteKey("foodLvl");
		PlayerPrefs.DeleteKey("waterLvl");
		PlayerPrefs.DeleteKey("Skill_0_lvl");
		PlayerPrefs.DeleteKey("Skill_1_lvl");
		PlayerPrefs.DeleteKey("Skill_2_lvl");
		PlayerPrefs.DeleteKey("Skill_3_lvl");
		PlayerPrefs.DeleteKey("Skill_4_lvl");
		PlayerPrefs.DeleteKey("CustomSkinCoin0");
		PlayerPrefs.DeleteKey("CustomSkinCoin1");
		PlayerPrefs.DeleteKey("CustomSkinCoin2");
		PlayerPrefs.DeleteKey("CustomSkinCoin3");
		PlayerPrefs.DeleteKey("CustomSkinCoin4");
		PlayerPrefs.DeleteKey("Nest (9)");
		PlayerPrefs.DeleteKey("Nest (8)");
		PlayerPrefs.DeleteKey("Nest (7)");
		PlayerPrefs.DeleteKey("Nest (6)");
		PlayerPrefs.DeleteKey("Nest (5)");
		PlayerPrefs.DeleteKey("Nest (4)");
		PlayerPrefs.DeleteKey("Nest (3)");
		PlayerPrefs.DeleteKey("Nest (2)");
		PlayerPrefs.DeleteKey("Nest (1)");
		PlayerPrefs.DeleteKey("Nest");
		Time.timeScale = 1f;
		SceneManager.LoadScene("game");
	}

	public void LevelNext()
	{
		// At level 10 the index stays the same, so the same level reloads; otherwise progress is
		// saved, the index advanced and saved again.
		if (playerInfo.LevelCurrent != 10)
		{
			SavePlayerData();
			playerInfo.LevelCurrent++;
		}
		SavePlayerData();
		Time.timeScale = 1f;
		SceneManager.LoadScene("game");
	}

	public void Win()
	{
		// LevelCurrent is advanced before saving, so the saved current level already points past
		// the finished one.
		playerInfo.LevelEnded = playerInfo.LevelCurrent;
		playerInfo.LevelCurrent++;
		SavePlayerData();
		gameState = GameState.Win;
		Time.timeScale = 0f;
		screenGame.SetActive(false);
		screenWin.SetActive(true);
		PlayerPrefs.SetFloat("ADS_Timer", Time.time % 180f);
	}

	public void Lose()
	{
		// Lose leaves timeScale unchanged, so time keeps running behind the lose screen; the totem
		// score is the currency plus 100.
		gameState = GameState.Lose;
		isPause = true;
		PlayerController.Instance.scoresTotem = playerInfo.xpCurrency + 100;
		PlayerController.Instance.textTotem.text = PlayerController.Instance.scoresTotem.ToString();
		screenGame.SetActive(false);
		screenLose.SetActive(true);
		GameObject.Find("soundWin").GetComponent<AudioSource>().mute = true;
	}

	public void LoadPlayerData()
	{
		// LevelCurrent, LevelEnded and GameMode keep their current values when unsaved. The other
		// fields fall back to 0, except PLEVEL, which falls back to 1, and PENERGY, which falls
		// back to 50.
		if (PlayerPrefs.HasKey("LevelCurrent"))
		{
			playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
		}
		if (PlayerPrefs.HasKey("LevelEnded"))
		{
			playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");
		}
		if (PlayerPrefs.HasKey("GAMEMODE"))
		{
			playerInfo.GameMode = PlayerPrefs.GetInt("GAMEMODE");
		}
		if (!PlayerPrefs.HasKey("xpCurrency"))
		{
			PlayerPrefs.SetInt("xpCurrency", 0);
		}
		playerInfo.XP = PlayerPrefs.GetInt("XP");
		playerInfo.allyAmount = PlayerPrefs.GetInt("allyAmount");
		playerInfo.childAmount = PlayerPrefs.GetInt("childAmount");
		playerInfo.MyAlly = PlayerPrefs.GetInt("MyAlly");
		playerInfo.MyChildren = PlayerPrefs.GetInt("MyChildren");
		playerInfo.PLEVEL = PlayerPrefs.GetInt("PLEVEL", 1);
		playerInfo.xpCurrency = PlayerPrefs.GetInt("xpCurrency");
		playerInfo.PENERGY = PlayerPrefs.GetInt("PENERGY", 50);
		tutor = PlayerPrefs.GetInt("tutor", 0);
		PlayerPrefs.SetInt("DogKills", 0);
		PlayerPrefs.SetInt("RavenKills", 0);
		// Needs a PlayerController on this same object. Each upgrade level adds 20 to a base of
		// 100, so healthLvl 2 gives 140, and each current value starts full.
		GetComponent<PlayerController>().healthMax = 100 + Mathf.RoundToInt(20 * PlayerPrefs.GetInt("healthLvl"));
		GetComponent<PlayerController>().healthCurrent = GetComponent<PlayerController>().healthMax;
		GetComponent<PlayerController>().foodMax = 100 + Mathf.RoundToInt(20 * PlayerPrefs.GetInt("foodLvl"));
		GetComponent<PlayerController>().foodCurrent = GetComponent<PlayerController>().foodMax;
		GetComponent<PlayerController>().energyMax = 100 + Mathf.RoundToInt(20 * PlayerPrefs.GetInt("agilityLvl"));
		GetComponent<PlayerController>().energyCurrent = GetComponent<PlayerController>().energyMax;
		GetComponent<PlayerController>().regenerationSpeed = 0.5f * PlayerPrefs.GetInt("regenerationLvl");
		if (tutor == 0)
		{
			totObj.SetActive(true);
			ChangeState("Pause");
		}
		else
		{
			totObj.SetActive(false);
			ChangeState("Play");
		}
		// Skill_0_lvl 3 with Horn 1 gives 1.3 × 2 = 2.6.
		GetComponent<PlayerController>().dmg_multiplier = (1f + PlayerPrefs.GetInt("Skill_0_lvl", 0) / 10f) * (1 + PlayerPrefs.GetInt("Horn", 0));
	}

	public void SaveTutor()
	{
		PlayerPrefs.SetInt("tutor", 1);
		// getMoney runs only when the money flag is 0 and that component is enabled; Save then
		// writes the prefs to disk.
		if (PlayerPrefs.GetInt("money", 0) == 0 && GetComponent<IfYouBuyItIGiveYouMoney>().enabled)
		{
			GetComponent<IfYouBuyItIGiveYouMoney>().getMoney();
		}
		PlayerPrefs.Save();
	}

	public void SavePlayerData()
	{
		PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
		PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
		PlayerPrefs.SetInt("MyChildren", playerInfo.MyChildren);
		PlayerPrefs.SetInt("MyAlly", playerInfo.MyAlly);
		PlayerPrefs.SetInt("allyAmount", playerInfo.allyAmount);
		PlayerPrefs.SetInt("childAmount", playerInfo.childAmount);
		PlayerPrefs.SetInt("XP", playerInfo.XP);
		PlayerPrefs.SetInt("PLEVEL", playerInfo.PLEVEL);
		PlayerPrefs.SetInt("xpCurrency", playerInfo.xpCurrency);
		GetComponent<UpgradeManager>().SavePP();
		// MaxOpenLevel only rises, starting from 1.
		if (playerInfo.LevelCurrent > PlayerPrefs.GetInt("MaxOpenLevel", 1))
		{
			PlayerPrefs.SetInt("MaxOpenLevel", playerInfo.LevelCurrent);
		}
	}

	public void OpenGameURL(string sURL)
	{
		Application.OpenURL(sURL);
	}
}
