/*
 * Runs the player's survival loop: health, energy and food tick on timers, fill the UI bars and
 * lead to a lose call at zero health, while eating, attacks, spells and turbo spend or restore
 * them. Update does the per-frame work and calls UpdateStats only in the Play state. Fly and
 * Ground change the player type at once but hand movement between FlyingControl and WalkingControl
 * after a delay, saving and restoring the flying speed around turbo. The two PlayerTriggerCollider
 * fields report what is in front of and behind the player for eating and the spells. Awake needs a
 * GameManager on the same object and loads player data before any stat is read.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Turbo multiplies the flying speed by this and divides by it when turbo ends, so 1.0 becomes
    /// 2.3 and returns to 1.0.
    /// </summary>
    private const float TURBO_MULTIPLIER = 2.3f;
    private static PlayerController _instance;

    public PlayerType playerType;
    /// <summary>
    /// The first access looks for an existing PlayerController in the scene and creates a new
    /// GameObject with one only if none is found; later accesses reuse the cached reference.
    /// </summary>
    public static PlayerController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerController>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("PlayerController");
                    _instance = go.AddComponent<PlayerController>();
                }
            }
            return _instance;
        }
    }
    public void CreateEggs()
    {
        // Forwards to the nest stored in nearestNest, which must be set before this is called.
        nearestNest.CreateEggs();
    }
    public void SoundPlay(string s)
    {
        // GameObject.Find only sees active objects, so the named sound object must be active and
        // carry an AudioSource.
        GameObject.Find(s).GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Set when a death is handled so Update calls gm.Lose once; the respawn coroutine clears it.
    /// </summary>
    bool oneDeath;
    public int GetPLEVEL()
    {
        return gm.playerInfo.PLEVEL;
    }
    public void SetPLEVEL(int x)
    {
        gm.playerInfo.PLEVEL = x;
    }
    public GameObject player;
    public GameObject textLoading;
    public float runSpeed;
    public float runSpeed_multiplierBefore;
    public float speedFocus;
    public  float turnSpeed;
    public float attackSpeed;
    public float runSpeed_multiplier = 1;
    public float dmg_multiplier = 1;
    public Transform trForward;
    public Transform trCenter;

    public int scoresToNewLife;

    public Text textTotem;
    public int scoresTotem;
    public bool isGround;
    public GameObject btnGRND;
    public GameObject btnFly;
    public GameObject btnTurbo;
    public GameObject btnAttack;

    public GameObject TurboBottom;

    public float speedTimer;

    public GameObject textDeath;
    public GameObject trails;
    public float healthMax;
    public float healthCurrent;
    public float energyMax;
    public float energyCurrent;
    public float foodMax;
    public float foodCurrent;
    public float timeTurbo;
    public float timeTurboMax;
    public float regenerationSpeed;
    public bool isTurbo;
    private int hpCheck;
    public int Damage;
    public int defaultDamage;
    public Image barHealth;
    public Image barEnergy;
    public Image barFood;
    public Image barFat;
    public int countAds;
    SP_upgradeMenu SP;
    public float timeLeft = 20;
    public float timeLeftt;
    public float LoadTime = 1;

    public Text counterLEVEL;

    public PlayerTriggerCollider PTC;
    public PlayerTriggerCollider PTCBack;

    public GameObject btnFood;
    public Animator animator;

    public Text TEXTMISS;
    public Text TEXTINFO;

    Vector3 trforlocalscale;
    GameManager gm;
    float maxspeed;
    float eattimer;
    float XPtimer;
    float eatf;
    float XPf;
    float attacktimer;
    float attackf;
    float attackfBack;
    float attackfull;
    float tenergy;
    bool swimbool;
    float foodTimer;
    float energyTimer;
    float regenerationTimer;
    float trForwardTimer;
    float oot;
    float jumpf;
    public float jumptimer;
    public bool inair;
    public Transform trJump;
    public float jumpSpeed;
    public fadeStats inHp;
    public fadeStats ibEn;
    public fadeStats inFd;
    public fadeStats inWt;

    public GameObject[] animals;

    public Button btnHeal;
    public Button btnSwipe;
    public Button btnBeckAttack;
    public GameObject btnDown;
    public Transform stPos;
    public CharacterController controller;

    public Material[] botMaterials;

    public AudioClip fallAttackSound;

    [HideInInspector] public ProgressBar nestingBar;
    public Nest nearestNest;
    public GameObject nestButton;
    public bool isNesting;

    public int currentWofs;
    public int currentEat;
    public int currentLevel;

    public int currentHair;

    public int currentBear;

    public int currentColor;

    public int currentHorse;

    public int currentChild;

    public int currentFox;

    public int currentStag;

    public bool isFly;

    void Start()
    {
        fc = player.GetComponent<FlyingControl>();
        wc = player.GetComponent<WalkingControl>();
        controller = GetComponent<CharacterController>();
        // Base multiplier 0.6 plus a thirtieth of the saved skill level, in float division: level
        // 6 gives 0.6 + 0.2 = 0.8, and a missing key reads as 0 and gives 0.6.
        runSpeed_multiplier = 0.6f + PlayerPrefs.GetInt("Skill_1_lvl") / 30f;
        // Starting on the ground stores the inspector flying speed in savedFlyingSpeed and drops
        // fc.flyingSpeed to 0.3, so fc and wc must be assigned first.
        Ground();
        // Update restores Damage to this captured value whenever speedTimer is not positive.
        defaultDamage = Damage;
        timeLeftt = timeLeft;
    }

    Vector3 vel;
    private bool isJump;

    public string[] stayAnims;

    private void UpdateDebug()
    {
    }
    void Awake()
    {
        player.transform.position = stPos.position;
        player.transform.rotation = stPos.rotation;
        jumptimer = 0.8f;
        maxspeed = runSpeed;
        // Cached because UpdateStats resets trForward to this scale every frame.
        trforlocalscale = trForward.localScale;
        // Collected once; objects tagged Animal that appear later are not added, and Radar pairs
        // its blips with these indices.
        animals = GameObject.FindGameObjectsWithTag("Animal");
        nestingBar = FindObjectOfType<ProgressBar>(true);
        player.GetComponent<Rigidbody>().useGravity = true;
        gm = GetComponent<GameManager>();
        rbpl = player.GetComponent<Rigidbody>();
        eattimer = 2;
        XPtimer = 2;
        attacktimer = 0.8f;
        // Loads saved data before the Dead check and the PLEVEL floor below read it.
        gm.LoadPlayerData();

        // The Dead flag is written when health reaches zero and cleared by NewLife, so a reload
        // after a death without a new life restarts the level once and clears the flag.
        if (PlayerPrefs.GetInt("Dead") == 1)
        {
            PlayerPrefs.SetInt("Dead", 0);
            GameManager.Instance.LevelRestart();
        }
        healthCurrent = healthMax;
        energyCurrent = energyMax;
        foodCurrent = foodMax;
        if (gm.playerInfo.PLEVEL <= 1)
        {
            gm.playerInfo.PLEVEL = 1;
        }

        if (healthCurrent <= 0)
        {
            healthCurrent = healthMax;
            energyCurrent = gm.playerInfo.PENERGY;
            foodCurrent = foodMax;
            Debug.Log("hey, set animator here");
            if (gm.playerInfo.PLEVEL <= 1)
            {
                gm.playerInfo.PLEVEL = 1;
            }
        }
    }

    public GameObject FadeDeath;
    public void NewLife()
    {
        StartCoroutine(death());
    }

    /// <summary>
    /// After 0.3 s the sound and red fade start, 0.1 s later stats refill, the Dead flag clears and
    /// play resumes at normal time scale, and 3.5 s after that the fade image hides and oneDeath
    /// clears. Until then Update reports no further death.
    /// </summary>
    IEnumerator death()
    {
        yield return new WaitForSeconds(0.3f);
        SoundPlay("soundRespawn");
        FadeDeath.GetComponent<FadeRed>().StartFade();
        yield return new WaitForSeconds(0.1f);
        healthCurrent = healthMax;
        energyCurrent = energyMax;
        foodCurrent = foodMax;
        PlayerPrefs.SetInt("Dead", 0);
        GameManager.Instance.screenGame.SetActive(true);

        gm.screenLose.SetActive(false);
        GameManager.Instance.gameState = GameManager.GameState.Play;
        Time.timeScale = 1.0f;
        yield return new WaitForSeconds(3.5f);
        FadeDeath.GetComponent<Image>().enabled = false;
        oneDeath = false;
    }

    public void WINWIN()
    {
        SoundPlay("soundWin");
        // GameObject.Find returns only active objects, so GameMenu must be active when this runs.
        GameObject.Find("GameMenu").SetActive(false);
        gm.Win();
    }

    
    void UpdateMissionCheck()
    {
       
    }

    public Image FaderImage;
    float alpha;
    float times;
    bool bload;
    void Loading()
    {
        // Lets the fader image catch clicks; times grows by a fixed step per call, independent of
        // frame time.
        FaderImage.raycastTarget = true;
        times += 0.001f;
    }

    public FlyingControl fc;
    public WalkingControl wc;
    public WeaponTrigger weaponTrigger;
    Rigidbody rbpl;
    public WanderingBotController currentBot;
    public bool isHunting;
    float XPforRun;
    int txt;
    bool ColliderCheck;
    bool EatfCheck;
    bool XPCheck;
    bool DestroyCheck;
    bool DestroyCheckXP;
    void Update()
    {
        Vector3 velocity = rbpl.velocity;

        // Falling at 3 units per second or faster while grounded switches to flight and cuts the
        // vertical speed to -0.5; the cut still happens when Fly returns early during nesting.
        if (velocity.y <= -3f && playerType == PlayerType.Ground)
        {
            Fly();
            rbpl.velocity = new Vector3(rbpl.velocity.x, -0.5f, rbpl.velocity.z);
        }

        if (isTurbo)
        {
            // Unscaled time, so turbo runs out on the same real-time schedule whatever
            // Time.timeScale is.
            timeTurbo -= Time.unscaledDeltaTime;
            if (timeTurbo <= 0)
            {
                trails.SetActive(false);
                // Undoes the multiplication in PlayerTurbo; if Fly() overwrote flyingSpeed in
                // between, this division applies to the new value.
                fc.flyingSpeed /= TURBO_MULTIPLIER;
                isTurbo = false;
            }
        }
        // The food button shows while PTC holds food; eating ends after eattimer and eats it.
        btnFood.SetActive(PTC.coltag == "food" && PTC.colobj != null);
        // Mathf.Max lands the countdown on exactly 0, and the food is eaten only if PTC still
        // holds it then; food that left the trigger earlier is not eaten.
        if (eatf > 0)
        {
            eatf = Mathf.Max(0, eatf - Time.deltaTime);
            if (eatf == 0 && PTC.coltag == "food" && PTC.colobj != null)
            {
                foodCurrent = foodMax;
                Destroy(PTC.colobj);
            }
        }
        // Cooldowns floor at 0 because PlayerFood and the spells test for exactly 0.
        attackf = Mathf.Max(0, attackf - Time.deltaTime);
        attackfBack = Mathf.Max(0, attackfBack - Time.deltaTime);
        // The down button hides above y = -16 and shows below it only when not grounded; a
        // grounded player below -16 leaves the button as it was.
        if (player.transform.position.y > -16f)
        {
            btnDown.SetActive(false);
        }
        else if (playerType != PlayerType.Ground)
        {
            btnDown.SetActive(true);
        }
        // At 25% health or less, each drop below the last recorded whole value sets inHp.sas to 3:
        // with healthMax 200 and health falling from 50 to 45, hpCheck 50 exceeds 45, so it fires
        // and hpCheck becomes 45. Above 25% hpCheck just follows health.
        if (healthCurrent * 100 / healthMax <= 25)
        {
            if (hpCheck > healthCurrent)
            {
                inHp.sas = 3;
                hpCheck = (int)healthCurrent;
            }
        }
        else
        {
            hpCheck = (int)healthCurrent;
        }
        // The Dead flag saved here makes Awake restart the level if the game reloads before
        // NewLife clears it.
        if (healthCurrent <= 0 && oneDeath == false)
        {
            oneDeath = true;
            PlayerPrefs.SetInt("Dead", 1);
            gm.Lose();
        }


        // Any change to Damage lasts only while speedTimer is positive; once it runs out Damage is
        // reset to defaultDamage every frame.
        if (speedTimer > 0) // player speed timer
        {
            speedTimer -= Time.deltaTime;
        }
        else
        {
            speedTimer = 0;
            Damage = defaultDamage;
        }

        // Bars are filled before the clamps below, so a value raised past its maximum is clamped
        // only afterwards.
        barHealth.fillAmount = healthCurrent / healthMax;
        barEnergy.fillAmount = energyCurrent / energyMax;
        barFood.fillAmount = foodCurrent / foodMax;

        if (healthCurrent > healthMax)
        {
            healthCurrent = healthMax;
        }
        if (energyCurrent > energyMax)
        {
            energyCurrent = energyMax;
        }
        if (foodCurrent > foodMax)
        {
            foodCurrent = foodMax;
        }
        // Stat ticking stops outside the Play state, so hunger, regeneration and leveling pause
        // with it.
        if (gm.gameState == GameManager.GameState.Play)
        {
            UpdateStats();
            UpdateMissionCheck();
            UpdateDebug();
        }
    }

    public PlayerState currentState = PlayerState.GROUND;
    public PlayerState lastState = PlayerState.GROUND;
    private void UpdateStats()
    {
        // trForward returns to its cached scale each frame and, once per second, is flattened to
        // depth 0.01 for that single frame.
        trForward.localScale = trforlocalscale;

        trForwardTimer += Time.deltaTime;
        if (trForwardTimer > 1)
        {
            trForwardTimer = 0;
            trForward.localScale = new Vector3(trforlocalscale.x, trforlocalscale.y, 0.01f);

        }
        // Level-up needs XP above 250 plus 250 per level: level 1 needs more than 500, level 2
        // more than 750. XP resets to 0, dropping any excess, and at most one level is gained per
        // frame.
        if (gm.playerInfo.XP > 250 + gm.playerInfo.PLEVEL * 250)
        {
            SoundPlay("soundLvl");
            PlayerPrefs.SetInt("AvailableSkillPoints", PlayerPrefs.GetInt("AvailableSkillPoints") + 1);
            print(PlayerPrefs.GetInt("AvailableSkillPoints"));
            gm.playerInfo.PLEVEL++;
            // Every third level (3, 6, 9) adds one child.
            if (gm.playerInfo.PLEVEL % 3 == 0)
            {
                gm.playerInfo.childAmount++;
            }
            currentLevel++;
            gm.playerInfo.XP = 0;
        }

        // The interval timers reset to 0 instead of subtracting the interval, so each tick waits
        // slightly longer than its nominal period.
        energyTimer += Time.deltaTime;
        if (energyTimer > 1f)
        {
            energyTimer = 0f;
            energyCurrent = Mathf.Min(energyMax, energyCurrent + 0.5f);
        }

        regenerationTimer += Time.deltaTime;
        if (regenerationTimer > 3f)
        {
            regenerationTimer = 0f;
            // No cap here; Update clamps health to healthMax on the next frame.
            healthCurrent += regenerationSpeed;
        }

        foodTimer += Time.deltaTime;
        if (foodTimer > 4f)
        {
            foodTimer = 0;
            // Food drops 2 every 4 seconds, so a full bar of 100 empties in about 200 s; while
            // empty, each tick costs 3 health and flashes the red fade.
            foodCurrent -= 2f;
            if (foodCurrent <= 0)
            {
                healthCurrent -= 3;
                inFd.sas = 3;
				GameObject.Find("FadeRed").GetComponent<FadeRed> ().StartFade ();
                foodCurrent = 0;
            }
        }
        counterLEVEL.text = gm.playerInfo.PLEVEL.ToString();
    }

    public bool isNonFood = true;
    public bool isDew;
    public bool isNektar;
    public void AddGold()
    {
        // Credits 50 xpCurrency for isDew and 75 for isNektar, and both may pay out in one call.
        // countAds counts payouts and wraps to 0 on reaching 4.
        isNonFood = true;
        if (isDew)
        {
            GameManager.Instance.playerInfo.xpCurrency += 50;
            isDew = false;
            SoundPlay("soundLvl");
            GameManager.Instance.bntGold.SetActive(false);
            countAds++;
            if (countAds >= 4)
            {
                countAds = 0;
            }
        }
        if (isNektar)
        {
            GameManager.Instance.playerInfo.xpCurrency += 75;
            isNektar = false;
            SoundPlay("soundLvl");
            countAds++;
            GameManager.Instance.bntGold.SetActive(false);
            if (countAds >= 4)
            {
                countAds = 0;
            }
        }
    }

    public void SetStatsMaxValue()
    {
        healthCurrent = healthMax;
        foodCurrent = foodMax;
        energyCurrent = energyMax;
    }

    public void FixedUpdate()
    {
        if (gm.gameState == GameManager.GameState.Play)
        {
        }
    }

    public void PlayerHunterModeOn()
    {
        isHunting = true;
        // Index 0 turns blue and all others red; PlayerHunterModeOff sets all white. These are
        // Material references, so every renderer sharing one changes with it.
        for (int i = 0; i < botMaterials.Length; i++)
        {
            if (i > 0)
                botMaterials[i].color = Color.red;
            else
                botMaterials[i].color = Color.blue;
        }
    }

    public void PlayerHunterModeOff()
    {
        isHunting = false;
        for (int i = 0; i < botMaterials.Length; i++)
        {
            botMaterials[i].color = Color.white;
        }
    }

    public void PlayerFall(GameObject target)
    {
        // Plays the fall sound, hands the target to FlyingControl and raises its fall flag; energy
        // drops by 10 but not below 0.
        player.GetComponent<AudioSource>().clip = fallAttackSound;
        player.GetComponent<AudioSource>().Play();
        player.GetComponent<FlyingControl>().fallObject = target;
        player.GetComponent<FlyingControl>().fall = true;
        energyCurrent = Mathf.Max(0, energyCurrent - 10);
    }

    public void PlayerAttack()
    {
        // The callback is set before the trigger object is enabled so hits reach OnTriggered;
        // energy is taken without a floor.
        weaponTrigger.act = OnTriggered;
        weaponTrigger.gameObject.SetActive(true);
        animator.SetTrigger("Attack");
        energyCurrent -= 5;
    }

    private void OnTriggered(GameObject enemy)
    {
        // The hit object must carry a NewBotController.
        enemy.GetComponent<NewBotController>().TakeDamage(Damage);
        Debug.Log(enemy.name);
    }

    public void PlayerTurbo()
    {
        if (playerType != PlayerType.Ground)
        {
            // Turbo is only allowed while flying and costs 15 energy without a minimum check.
            // A press while turbo runs restarts its time without boosting again.
            if (!isTurbo)
            {
                fc.flyingSpeed *= TURBO_MULTIPLIER;
            }
            energyCurrent -= 15;
            timeTurbo = timeTurboMax;
            isTurbo = true;
            trails.SetActive(true);
        }
    }

    public void Fly()
    {
        if (PlayerController.Instance.isNesting)
        {
            return;
        }
        // The type changes at once, which stops Update's fall check from firing again, while the
        // controller swap waits 0.6 s; the speed saved by the last Ground call is restored.
        playerType = PlayerType.Bird;
        StartCoroutine(ChangeFlyingState(false));
        animator.SetBool("IsSoaring", true);
        animator.SetBool("Landing", false);
        fc.flyingSpeed = savedFlyingSpeed;
    }

    public void Ground()
    {
        playerType = PlayerType.Ground;
        StartCoroutine(ChangeFlyingState(true));
        animator.SetBool("IsSoaring", false);
        animator.SetBool("Landing", true);
        // Landing ends a running turbo, so the unboosted speed is saved.
        if (isTurbo)
        {
            fc.flyingSpeed /= TURBO_MULTIPLIER;
            isTurbo = false;
            trails.SetActive(false);
        }
        // Stores the unboosted speed for the next Fly and slows flight to 0.3 while grounded.
        savedFlyingSpeed = fc.flyingSpeed;
        fc.flyingSpeed = 0.3f;
    }

    /// <summary>
    /// Each call starts its own coroutine and none is stopped, so with equal delays the last Fly or
    /// Ground call decides the final controller and buttons.
    /// </summary>
    IEnumerator ChangeFlyingState(bool isGrounded)
    {
        yield return new WaitForSeconds(0.6f);
        isGround = isGrounded;
        btnTurbo.SetActive(!isGrounded);
        btnFly.SetActive(isGrounded);
        fc.enabled = !isGrounded;
        fc.active = !isGrounded;
        wc.enabled = isGrounded;
        wc.active = isGrounded;
    }

    /// <summary>
    /// Default for a Fly before any Ground call; the Ground call in Start overwrites it.
    /// </summary>
    private float savedFlyingSpeed = 1;

    public void PlayerFood()
    {
        // Eating starts only while the food button shows and no eat or swipe countdown runs;
        // Update finishes it after eattimer, 2 s from Awake.
        if (btnFood.activeSelf && eatf == 0 && attackf == 0)
        {
            Debug.Log("hey, set animator here");
            eatf = eattimer;
        }
    }

    public void SpellHeal()
    {
        // Costs 80 energy for half of max health, capped: healthMax 100 and health 30 give 80.
        if (energyCurrent >= 80)
        {
            healthCurrent += (healthMax / 2);
            energyCurrent -= 80;
            if (energyCurrent < 0)
            {
                energyCurrent = 0;
            }
            if (healthCurrent > healthMax)
            {
                healthCurrent = healthMax;
            }
        }
    }

    public void SpellBeckAttack()
    {
        // Needs 25 energy and no eating or swipe countdown running.
        if (eatf == 0 && attackf == 0 && attackfull == 0 && energyCurrent >= 25)
        {
            SoundPlay("soundPlayerAttack");
            energyCurrent -= 25;
            if (energyCurrent < 0)
            {
                energyCurrent = 0;
            }
            // attacktimer is 0.8 s from Awake, so the 0.2 check passes on this same call; Damage
            // 10 with dmg_multiplier 1 deals 20 to whatever PTCBack holds.
            attackfBack = attacktimer;
            if (attackfBack > .2f && PTCBack.coltag == "Animal")
            {
                if (PTCBack.colobj != null)
                {
                    PTCBack.colobj.GetComponent<NewBotController>().TakeDamage(Damage * 2 * dmg_multiplier);
                }
                SoundPlay("soundPunch");
            }
            Debug.Log("hey, set animator here");
        }
    }

    public void SpellSwipe()
    {
        if (energyCurrent >= 45 && eatf == 0 && attackf == 0)
        {
            SoundPlay("soundPlayerAttack");
            energyCurrent -= 45;
            if (energyCurrent < 0)
            {
                energyCurrent = 0;
            }
            // Setting attackf blocks eating and another swipe for attacktimer.
            attackf = attacktimer;
            if (attackf > .2f && PTC.coltag == "Animal")
            {
                if (PTC.colobj != null)
                {
                    PTC.colobj.GetComponent<NewBotController>().TakeDamage(Damage * 2 * dmg_multiplier);
                }
                SoundPlay("soundPunch");
            }
            Debug.Log("hey, set animator here");
            // Launches the player along its facing at attackSpeed by overwriting the Rigidbody
            // velocity.
            player.GetComponent<Rigidbody>().velocity = player.transform.forward * attackSpeed;
        }
    }
}
