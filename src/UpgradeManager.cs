/*
 * Upgrade and skill purchase screen. It stores health, agility, food and water levels (0 to 10)
 * and skill flags in PlayerPrefs. Each stat maximum is 100 plus 100 per level, written to
 * PlayerController.Instance. Awake loads the saved state, shows the bought skill buttons and sets
 * the maxima. UpgradeButton spends xpCurrency, raises a level or a flag, then calls SavePP, which
 * recomputes the maxima and the damage multiplier and saves everything. Update redraws the level
 * bars and the next prices every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour
{
    public Image barHealthUpgrade;
    public Image barWaterUpgrade;
    public Image barAgilityUpgrade;
    public Image barFoodUpgrade;
    public int healthLvl;
    public int agilityLvl;
    public int foodLvl;
    public int waterLvl;

    public int healthCount;
    public int waterCount;
    public int agilityCount;
    public int foodCount;

    public Text healthCountText;
    public Text waterCountText;
    public Text agilityCountText;
    public Text foodCountText;

    /// <summary>
    /// Skill flags: 0 means not bought and 1 means bought; a key that was never saved reads as 0.
    /// </summary>
    private int skillHeal;
    private int skillSwipe;
    private int skillSearch;
    /// <summary>
    /// Unlike the other flags, Horn has no button and no cost text; it only doubles the damage
    /// multiplier in SavePP.
    /// </summary>
    private int Horn;


    public GameObject btnHeal;
    public GameObject btnSwipe;
    public GameObject btnSearch;

    public GameObject btnHealClose;
    public GameObject btnSwipeClose;
    public GameObject btnSearchClose;
    public GameObject btnHornClose;

    public GameObject btnHealOpen;
    public GameObject btnSwipeOpen;
    public GameObject btnSearchOpen;
    public GameObject btnHornOpen;

    private GameManager gm;

    public GameObject[] SkillsCostTexts;

    // Use this for initialization
    void Awake()
    {
        // Purchases read and spend currency through this GameManager on the same GameObject, while
        // SavePP saves GameManager.Instance; both need to be the same object.
        gm = GetComponent<GameManager>();
        LoadPP();
        // Example: healthLvl 3 gives healthMax 100 + 300 = 400. Agility sets energyMax the same
        // way.
        PlayerController.Instance.healthMax = 100 + Mathf.RoundToInt(100 * healthLvl);
        PlayerController.Instance.foodMax = 100 + Mathf.RoundToInt(100 * foodLvl);
        PlayerController.Instance.energyMax = 100 + Mathf.RoundToInt(100 * agilityLvl);
        // SavePP sets the same maxima but does not call this, so it runs here once after loading.
        PlayerController.Instance.SetStatsMaxValue();

    }

    private void LoadPP()
    {
        healthLvl = PlayerPrefs.GetInt("healthLvl");
        agilityLvl = PlayerPrefs.GetInt("agilityLvl");
        foodLvl = PlayerPrefs.GetInt("foodLvl");
        waterLvl = PlayerPrefs.GetInt("waterLvl");
        skillHeal = PlayerPrefs.GetInt("skillHeal");
        skillSwipe = PlayerPrefs.GetInt("skillSwipe");
        skillSearch = PlayerPrefs.GetInt("skillSearch");
        Horn = PlayerPrefs.GetInt("Horn");

        // Buttons are only switched on here, never off, so unbought skill buttons must start
        // inactive in the scene.
        if (skillHeal == 1)
        {
            btnHeal.SetActive(true);
        }
        if (skillSwipe == 1)
        {
            btnSwipe.SetActive(true);
        };
        if (skillSearch == 1)
        {
            btnSearch.SetActive(true);
        }
        SkillsCostTextDisabler();
    }

    public void SavePP()
    {
        // Multiplier = (1 + Skill_0_lvl / 10) × (1 + Horn). Example: Skill_0_lvl 3 with Horn
        // bought gives 1.3 × 2 = 2.6. It uses the PlayerController on this GameObject, not the
        // singleton.
        GetComponent<PlayerController>().dmg_multiplier = (1 + PlayerPrefs.GetInt("Skill_0_lvl")/10f) * (1 + Horn);
        PlayerController.Instance.healthMax = 100 + Mathf.RoundToInt(100 * healthLvl);
        PlayerController.Instance.foodMax = 100 + Mathf.RoundToInt(100 * foodLvl);
        PlayerController.Instance.energyMax = 100 + Mathf.RoundToInt(100 * agilityLvl);
        PlayerPrefs.SetInt("healthLvl", healthLvl);
        PlayerPrefs.SetInt("agilityLvl", agilityLvl);
        PlayerPrefs.SetInt("foodLvl", foodLvl);
        PlayerPrefs.SetInt("waterLvl", waterLvl);

        PlayerPrefs.SetInt("skillHeal", skillHeal);
        PlayerPrefs.SetInt("skillSwipe", skillSwipe);
        PlayerPrefs.SetInt("skillSearch", skillSearch);
        PlayerPrefs.SetInt("Horn", Horn);

        // Currency is saved together with the levels, so a purchase and its cost persist together.
        PlayerPrefs.SetInt("xpCurrency", GameManager.Instance.playerInfo.xpCurrency);

        // Writes the values to disk now, so a purchase survives a crash or a forced quit.
        PlayerPrefs.Save();
    }

    // Update is called once per frame
    void Update()
    {
        // Level 0 to 10 maps to a fill of 0 to 1; level 4 shows 0.4.
        barHealthUpgrade.fillAmount = healthLvl / 10f;

        barWaterUpgrade.fillAmount = waterLvl / 10f;

        barAgilityUpgrade.fillAmount = agilityLvl / 10f;

        barFoodUpgrade.fillAmount = foodLvl / 10f;

        // Next-level prices: health is 250 + 150 per level (level 2 costs 550), and the other
        // stats are 200 + 100 per level (level 2 costs 400).
        healthCount = 250 + 150 * healthLvl;
        waterCount = 200 + 100 * waterLvl;
        agilityCount = 200 + 100 * agilityLvl;
        foodCount = 200 + 100 * foodLvl;

        // At the cap of 10 the price label shows "bought" instead of a number.
        if (healthLvl < 10)
        {
            healthCountText.text = healthCount.ToString();
        }
        else healthCountText.text = "bought";
        if (waterLvl < 10)
        {
            waterCountText.text = waterCount.ToString();
        }
        else waterCountText.text = "bought";
        if (agilityLvl < 10)
        {
            agilityCountText.text = agilityCount.ToString();
        }
        else agilityCountText.text = "bought";
        if (foodLvl < 10)
        {
            foodCountText.text = foodCount.ToString();
        }
        else foodCountText.text = "bought";

    }

    /// <summary>
    /// Slots 0, 1 and 2 are heal, swipe and search, so the array needs at least three entries once
    /// any of these skills is bought.
    /// </summary>
    private void SkillsCostTextDisabler()
    {
        if (skillHeal == 1)
        {
            SkillsCostTexts[0].SetActive(false);
        }
        if (skillSwipe == 1)
        {
            SkillsCostTexts[1].SetActive(false);
        }
        if (skillSearch == 1)
        {
            SkillsCostTexts[2].SetActive(false);
        }
    }


    /// <summary>
    /// varName is the button code: "hp", "ag", "fd", "s1", "s2", "s3" or "Horn". Water has no
    /// branch, so waterLvl only changes through PlayerPrefs. An unknown code or too little currency
    /// changes nothing.
    /// </summary>
    public void UpgradeButton(string varName)
    {
        if (varName == "hp" && healthLvl < 10 && gm.playerInfo.xpCurrency >= healthCount)
        {
            gm.playerInfo.xpCurrency -= healthCount;
            // Spend, then level up, then save. SavePP must run before the refill below, because it
            // computes the new healthMax from the new level.
            healthLvl++;
            SavePP();
            // Buying a level also fully refills the stat. Example: health going from level 1 to 2
            // refills to 300.
            GetComponent<PlayerController>().healthCurrent = GetComponent<PlayerController>().healthMax;
        }

        if (varName == "ag" && agilityLvl < 10 && gm.playerInfo.xpCurrency >= agilityCount)
        {
            gm.playerInfo.xpCurrency -= agilityCount;
            agilityLvl++;
            SavePP();
            GetComponent<PlayerController>().energyCurrent = GetComponent<PlayerController>().energyMax;
        }

        if (varName == "fd" && foodLvl < 10 && gm.playerInfo.xpCurrency >= foodCount)
        {
            gm.playerInfo.xpCurrency -= foodCount;
            foodLvl++;
            SavePP();
            GetComponent<PlayerController>().foodCurrent = GetComponent<PlayerController>().foodMax;
        }

        // skill heal
        if (varName == "s1" && gm.playerInfo.PLEVEL >= 5 && skillHeal == 0 && gm.playerInfo.xpCurrency >= 1000)
        {
            // Heal costs 1000 and needs PLEVEL 5; swipe costs 7000 and search 3000 with the same
            // level gate.
            gm.playerInfo.xpCurrency -= 1000;
            skillHeal = 1;
            btnHeal.SetActive(true);
            SavePP();
        }
        // skill swipe
        if (varName == "s2" && gm.playerInfo.PLEVEL >= 5 && skillSwipe == 0 && gm.playerInfo.xpCurrency >= 7000)
        {
            gm.playerInfo.xpCurrency -= 7000;

            skillSwipe = 1;
            btnSwipe.SetActive(true);
            SavePP();
        }
        // skill search
        if (varName == "s3" && gm.playerInfo.PLEVEL >= 5 && skillSearch == 0 && gm.playerInfo.xpCurrency >= 3000)
        {
            gm.playerInfo.xpCurrency -= 3000;
            skillSearch = 1;
            btnSearch.SetActive(true);
            SavePP();
        }

        // Horn needs PLEVEL 26 and 10000 currency. Its effect comes only from the multiplier that
        // SavePP recalculates.
        if (varName == "Horn" && gm.playerInfo.PLEVEL >= 26 && Horn == 0 && gm.playerInfo.xpCurrency >= 10000)
        {
            gm.playerInfo.xpCurrency -= 10000;
            Horn = 1;
            SavePP();

        }

        // Hides the cost label of a skill that was just bought.
        SkillsCostTextDisabler();

    }


}
