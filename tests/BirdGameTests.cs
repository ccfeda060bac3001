/*
 * xUnit tests that drive the bird game through the Scene base class: each test starts the "game"
 * scene, often with saved preference keys passed to Start, then moves objects, calls player and
 * game-manager methods and advances simulated time before checking values, visibility of UI
 * objects and saved keys. Progress is carried between loads through PlayerPrefs, so several tests
 * check both the in-memory player info and the saved key. Time moves only as far as
 * EngineLoop.Step and Run take it, so each wait decides which timers and coroutines have fired by
 * the next assert.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BirdGameTests : Scene
{
	[Fact]
	public void StartLoadsProgressShowsTheTutorialAndWalksAfterPlay()
	{
		// The keys are written and saved before any scene starts, so the load reads them from the
		// file rather than from values passed to Start.
		foreach ((string key, int value) in new[] { ("tutor", 1), ("XP", 100), ("PLEVEL", 3), ("xpCurrency", 70), ("LevelCurrent", 4), ("healthLvl", 2) })
		{
			PlayerPrefs.SetInt(key, value);
		}
		PlayerPrefs.Save();
		// A new start reads the saved file.
		PlayerPrefs.filePath = PlayerPrefs.filePath;
		EngineLoop.Start("game");
		EngineLoop.Step();
		Assert.Equal((100, 3, 70, 4), (Gm.playerInfo.XP, Gm.playerInfo.PLEVEL, Gm.playerInfo.xpCurrency, Gm.playerInfo.LevelCurrent));
		// Health level 2 gives a maximum of 300, matching 100 at level 0 (restart test) and 200 at
		// level 1 (upgrade test): 100 more per level.
		Assert.Equal(300f, Pc.healthMax);
		Assert.False(Shown("tutorial"));
		// With the "tutor" key gone the next start counts as a first play, so the tutorial shows
		// and the game is paused with the player at stPos.
		PlayerPrefs.DeleteKey("tutor");
		EngineLoop.Start("game");
		Run(1f);
		Assert.True(Shown("tutorial"));
		Assert.Equal(GameManager.GameState.Pause, Gm.gameState);
		Assert.Equal(Get<Transform>("stPos").position, Player.transform.position);
		Assert.False(Shown("btnFly"));
		Gm.ChangeState("Play");
		// 0.62 s after Play is enough for the fly button, the walk controller and the ground flag
		// to be set; the later tests reuse this wait after Fly and Ground.
		Run(0.62f);
		Assert.True(Shown("btnFly") && Pc.wc.enabled && Pc.isGround);
	}

	[Fact]
	public void HudFollowsTheValues()
	{
		// XP 375 filling half the bar at level 2 puts that level's threshold at 750.
		Start("game", ("xpCurrency", 321), ("XP", 375), ("PLEVEL", 2));
		Pc.healthCurrent = 25;
		Pc.foodCurrent = 50;
		EngineLoop.Step();
		Assert.Equal("321", Get<Text>("CurrencyText").text);
		Assert.Equal("2", Get<Text>("counterLEVEL").text);
		Assert.Equal(0.5f, Get<Image>("xpBar").fillAmount);
		// Health 25 giving a quarter bar and food 50 giving half show both maximums at 100 with no
		// upgrades.
		Assert.Equal(0.25f, Get<Image>("barHealth").fillAmount);
		Assert.Equal(0.5f, Get<Image>("barFood").fillAmount);
		Assert.Equal(1f, Get<Image>("barEnergy").fillAmount);
	}

	[Fact]
	public void SurvivalCostsFoodAndStarvingCostsHealth()
	{
		Start("game", ("regenerationLvl", 2));
		Pc.energyCurrent = 50;
		Run(4.1f);
		Assert.Equal(98f, Pc.foodCurrent);
		Assert.Equal(52f, Pc.energyCurrent);
		Pc.foodCurrent = 1;
		Pc.healthCurrent = 20;
		Run(4.1f);
		// Starving: -3; regeneration: +1 every 3 s.
		Assert.Equal(0f, Pc.foodCurrent);
		Assert.Equal(20f - 3f + 1f, Pc.healthCurrent);
		Assert.True(Get<Image>("FadeRed").color.a > 0f);
		Assert.True(Pc.inHp.sas > 0 && Pc.inFd.sas > 0);
	}

	[Fact]
	public void TutorialEndGivesTheBonusOnce()
	{
		Start("game", ("xpCurrency", 10));
		PlayerPrefs.DeleteKey("tutor");
		Gm.SaveTutor();
		// The second call pays nothing: currency stays 10 + 500 = 510 and the money key stays 500.
		Gm.SaveTutor();
		Assert.Equal(1, PlayerPrefs.GetInt("tutor"));
		Assert.Equal(510, Gm.playerInfo.xpCurrency);
		Assert.Equal(500, PlayerPrefs.GetInt("money"));
		Gm.GetComponent<IfYouBuyItIGiveYouMoney>().enabled = false;
		PlayerPrefs.SetInt("money", 0);
		// With the money component off and the money key cleared, a further call still leaves the
		// currency at 510.
		Gm.SaveTutor();
		Assert.Equal(510, Gm.playerInfo.xpCurrency);
	}

	[Fact]
	public void StatesSetTheTimeScale()
	{
		Start("game");
		Gm.ChangeState("Win");
		Assert.Equal((GameManager.GameState.Win, 0f, true), (Gm.gameState, Time.timeScale, Gm.isPause));
		// Asking for "Fly away" while in Win leaves both the state and the zero time scale as they
		// were.
		Gm.ChangeState("Fly away");
		Assert.Equal((GameManager.GameState.Win, 0f), (Gm.gameState, Time.timeScale));
		Gm.ChangeState("Play");
		Assert.Equal((GameManager.GameState.Play, 1f, false), (Gm.gameState, Time.timeScale, Gm.isPause));
		Gm.IsPauseTrue();
		Time.timeScale = 0f;
		// While the pause flag is set, a frame keeps the zero time scale; once it is cleared, the
		// next frame puts it back to 1.
		EngineLoop.Step();
		Assert.Equal(0f, Time.timeScale);
		Gm.IsPauseFalse();
		EngineLoop.Step();
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void WalkingOnGroundIsSlowedByWaterAndFallingOffSwitchesToFlight()
	{
		Start("game");
		Run(0.7f);
		Gm.SetJoy(new Vector2(0f, 1f));
		Run(1f);
		Vector3 p = Player.transform.position;
		// A second of full forward input moves the bird 0.8 to 1 unit along z while it stays on
		// the ground at y 0.
		Assert.InRange(p.z, 0.8f, 1f);
		Assert.InRange(p.y, -0.01f, 0.01f);
		Put("Player", 40f, 0.05f, 0f);
		// At x 40 the same input moves it at most 0.05 in a second, the slowdown the test name
		// puts down to water.
		Run(1f);
		Assert.InRange(Player.transform.position.z, 0f, 0.05f);
		Assert.True(Pc.isGround);
		// Short gaps with ground between them don't add up to a flight.
		Put("Player", 0f, 5f, 0f);
		Run(0.6f);
		Put("Player", 0f, 0f, 0f);
		Run(0.1f);
		Put("Player", 0f, 5f, 0f);
		Run(0.6f);
		Assert.Equal(PlayerType.Ground, Pc.playerType);
		// After a further 1.7 s in the air without ground contact the bird switches to flight: the
		// fly controller runs and the walk controller is off.
		Run(1.7f);
		Assert.False(Pc.isGround);
		Assert.True(Pc.fc.enabled && Pc.fc.active && !Pc.wc.enabled);
		Gm.SetJoy(new Vector2(0f, 0f));
		Put("Player", 0f, 0.1f, -20f);
		Run(0.6f);
		// The ground button shows over the spot at z -20 and hides again over x 40.
		Assert.True(Shown("btnGRND"));
		Put("Player", 40f, 0.1f, 0f);
		Run(0.6f);
		Assert.False(Shown("btnGRND"));
	}

	[Fact]
	public void FlyGroundAndTurboButtons()
	{
		Start("game");
		Run(0.7f);
		Pc.Fly();
		Run(0.62f);
		Assert.True(Shown("btnTurbo") && !Shown("btnFly") && Pc.fc.enabled);
		float speed = Pc.fc.flyingSpeed;
		Pc.PlayerTurbo();
		// A turbo costs 15 energy (100 → 85) and multiplies the flying speed by 2.3.
		Assert.Equal(85f, Pc.energyCurrent);
		Assert.Equal(speed * 2.3f, Pc.fc.flyingSpeed, 4);
		// A second press during the turbo keeps the speed at 2.3 times, not 2.3 squared.
		Pc.PlayerTurbo();
		Assert.Equal(speed * 2.3f, Pc.fc.flyingSpeed, 4);
		// 5.1 s outlasts the turbo, which returns the speed to its earlier value.
		Run(5.1f);
		Assert.False(Pc.isTurbo);
		Assert.Equal(speed, Pc.fc.flyingSpeed, 4);
		// Landing during a turbo ends it; the next flight has the unboosted speed.
		Pc.PlayerTurbo();
		Pc.Ground();
		Run(0.62f);
		Assert.True(Shown("btnFly") && !Shown("btnTurbo") && Pc.wc.enabled && Pc.isGround);
		Put("Player", 0f, 0f, 0f);
		Run(4.5f);
		// After 4.5 s on the ground the flying speed reads 0.3; the next Fly sets it back to the
		// unboosted speed.
		Assert.Equal(0.3f, Pc.fc.flyingSpeed, 4);
		Pc.Fly();
		Assert.Equal(speed, Pc.fc.flyingSpeed, 4);
	}

	[Fact]
	public void AttackHitsTheAnimalInFront()
	{
		Start("game");
		// The dog is put 2 units ahead along z; one attack takes its health from 20 to 15 and
		// costs 5 energy.
		Put("Dog", 0f, 0.5f, 2f);
		NewBotController dog = Get<NewBotController>("Dog");
		Pc.PlayerAttack();
		Run(0.1f);
		Assert.Equal(15f, dog.health);
		Assert.False(Pc.weaponTrigger.gameObject.activeSelf);
		Assert.Equal(95f, Pc.energyCurrent);
	}

	[Fact]
	public void SpellsCostEnergyAndWaitForTheirTimers()
	{
		Start("game");
		Pc.healthCurrent = 30;
		Pc.SpellHeal();
		// Heal adds 50 health (30 → 80) and costs 80 energy (100 → 20); an immediate second heal
		// does nothing.
		Assert.Equal((80f, 20f), (Pc.healthCurrent, Pc.energyCurrent));
		Pc.SpellHeal();
		Assert.Equal(80f, Pc.healthCurrent);
		Pc.energyCurrent = 100;
		Put("Dog", 0f, 0.5f, 1.5f);
		Run(0.1f);
		NewBotController dog = Get<NewBotController>("Dog");
		Pc.SpellSwipe();
		Pc.SpellSwipe();
		// One swipe does 10 damage (20 → 10) and costs 45 energy (100 → 55); the immediate second
		// press does nothing until the 0.85 s wait.
		Assert.Equal((10f, 55f), (dog.health, Pc.energyCurrent));
		Run(0.85f);
		Pc.SpellSwipe();
		Assert.Equal(0f, dog.health);
		Assert.Equal(1, PlayerPrefs.GetInt("DogKills"));
		// The rat is put 1.5 units behind the bird, so the back attack, costing 25 energy, reaches
		// it.
		Put("Rat", 0f, 0.3f, -1.5f);
		Run(0.85f);
		Pc.energyCurrent = 100;
		Pc.SpellBeckAttack();
		Assert.Equal(75f, Pc.energyCurrent);
		Assert.True(Get<NewBotController>("Rat").health <= 0f);
	}

	[Fact]
	public void EatingFoodInFrontRefillsFood()
	{
		Start("game");
		Assert.False(Shown("btnFood"));
		Put("Player", 0f, 0f, -9.5f);
		Run(0.1f);
		Assert.True(Shown("btnFood"));
		Pc.foodCurrent = 30;
		Pc.PlayerFood();
		// Eating takes about 2 s: food is still 30 at 1.9 s and full by 2.1 s, after which the
		// berries and their button are hidden.
		Run(1.9f);
		Assert.Equal(30f, Pc.foodCurrent);
		Run(0.2f);
		Assert.Equal(Pc.foodMax, Pc.foodCurrent);
		Assert.False(Shown("Berries"));
		Assert.False(Shown("btnFood"));
	}

	[Fact]
	public void HuntingMarksPreyAndTheMarkerDivesOntoIt()
	{
		Start("game");
		Run(0.1f);
		NewBotController rat = Get<NewBotController>("Rat");
		Assert.False(rat.button.smallTarget.enabled);
		Pc.PlayerHunterModeOn();
		Assert.Equal((Color.blue, Color.red), (Pc.botMaterials[0].color, Pc.botMaterials[1].color));
		// Turning the mode on gives one FallAttackButton per prey, two in this scene.
		Assert.Equal(2, Object.FindObjectsOfType<FallAttackButton>().Length);
		EngineLoop.Step();
		Assert.True(rat.button.smallTarget.enabled && !rat.button.bigTarget.enabled);
		Pc.Fly();
		Run(0.62f);
		// The bird is placed in the air above the rat before the rat's button starts the dive.
		Put("Player", 15f, 5f, -14f);
		rat.button.Attack();
		Assert.True(Pc.fc.fall);
		Run(0.5f);
		Assert.False(Shown("Rat"));
		Assert.Equal("eat", Player.GetComponent<AudioSource>().lastPlayed.name);
		// Eating the rat removes its button, leaving one of the two.
		Assert.Single(Object.FindObjectsOfType<FallAttackButton>());
		Pc.PlayerHunterModeOff();
		Assert.Equal(Color.white, Pc.botMaterials[1].color);
	}

	[Fact]
	public void FlyingBotChasesAndBitesTheAirborneBirdAndGivesUpWhenItLands()
	{
		Start("game");
		Pc.Fly();
		Run(0.62f);
		FlyingBotController raven = Get<FlyingBotController>("Raven");
		// The bird is placed 6 units behind the raven along z, facing +z and so facing it.
		Player.transform.position = raven.transform.position - new Vector3(0f, 0f, 6f);
		Player.transform.rotation = Quaternion.identity;
		Run(0.2f);
		Assert.True(raven.aggressive);
		Run(1f);
		Assert.True(Pc.healthCurrent < Pc.healthMax);
		Player.transform.position = raven.transform.position - new Vector3(0f, 0f, 3f);
		Pc.Ground();
		Run(0.1f);
		Assert.True(raven.aggressive);
		// After landing the raven stays aggressive for a short while and gives up within 0.7 s.
		Run(0.6f);
		Assert.False(raven.aggressive);
	}

	[Fact]
	public void NeutralBearWandersAndAnAllyFollowsThePlayerAndFightsAnAggressiveBot()
	{
		Start("game", ("allyAmount", 1));
		Vector3 home = Find("Bear").transform.position;
		// 20 s of wandering moves the neutral bear from its starting position.
		Run(20f);
		Assert.NotEqual(home, Find("Bear").transform.position);
		Put("Bear", 0f, 0f, 1f);
		Run(0.1f);
		Get<neutralToAlly>("Player").GetOverHere();
		allyScript bear = Get<allyScript>("Bear");
		Assert.True(bear.isAlly);
		Put("Player", 0f, 0f, -30f);
		Run(2f);
		// The player jumps 30 units away; after 2 s the ally bear is under 28 units from it, so it
		// has closed in.
		Assert.True(Vector3.Distance(bear.transform.position, Player.transform.position) < 28f);
		Put("Dog", bear.transform.position.x + 2f, 0.5f, bear.transform.position.z);
		Run(8f);
		// The dog is placed 2 units beside the ally bear; within 8 s its health falls below the 20
		// it started with.
		Assert.True(Get<NewBotController>("Dog").health < 20f);
	}

	[Fact]
	public void HerdRecruitsANeutralBearAndBreedsACub()
	{
		Start("game", ("allyAmount", 1));
		Put("Bear", 0f, 0f, 1f);
		Run(0.1f);
		Assert.True(Shown("btnGetAlly"));
		neutralToAlly herd = Get<neutralToAlly>("Player");
		herd.GetOverHere();
		Assert.Equal("ally", Find("Bear").tag);
		// Recruiting spends the one herd point and adds one to the child points and the ally
		// count.
		Assert.Equal((0, 1, 1), (Gm.playerInfo.allyAmount, Gm.playerInfo.childAmount, Gm.playerInfo.MyAlly));
		// Breeding takes walking off, once the player's trigger is back on, and coming back.
		Run(0.5f);
		Put("Player", 0f, 0f, -30f);
		Run(0.1f);
		Player.transform.position = Find("Bear").transform.position;
		Run(0.1f);
		Assert.True(Shown("btnGetChild"));
		herd.GetOverHere();
		Run(0.1f);
		allyScript cub = Get<allyScript>("hChild");
		// The cub is found by the name "hChild" and is a separate object from the herd's hChild,
		// which stays neutral and is not an ally.
		Assert.True(cub.isAlly && cub.iAmYourChild && cub.CompareTag("ally"));
		Assert.True(Get<allyScript>("Bear").iFuckedWithYou);
		Assert.Equal((0, 1), (Gm.playerInfo.childAmount, Gm.playerInfo.MyChildren));
		Assert.False(herd.hChild.GetComponent<allyScript>().isAlly);
		Assert.Equal("neutral", herd.hChild.tag);
	}

	[Fact]
	public void NeutralBearWithoutHerdPointsShowsTheMessageAndCanvas()
	{
		Start("game");
		Put("Bear", 0f, 0f, 1f);
		Run(0.1f);
		Assert.False(Shown("btnGetAlly"));
		// With no herd points the recruit button stays hidden and the canvas shows the message
		// instead.
		Assert.Equal("Increase your herd points to recruit new bear", Get<Text>("textLvl").text);
		Assert.True(Shown("allyConvas"));
		Get<neutralToAlly>("Player").GetOverHere();
		Assert.Equal("neutral", Find("Bear").tag);
	}

	[Fact]
	public void NestingFillsTheNestWithTheProgressBar()
	{
		Start("game", ("xpCurrency", 100));
		Run(0.7f);
		Put("Player", 10f, 0f, 10f);
		Run(0.1f);
		Assert.True(Shown("nestButton"));
		Pc.foodCurrent = 90;
		Pc.energyCurrent = 10;
		// Food 90 and energy 10 set up the end check, where energy 13 less 50 ends at 0 rather
		// than below.
		Pc.CreateEggs();
		Run(3f);
		// Half the bar at 3 s puts the whole nesting at about 6 s, done by 6.2 s, when it pays 200
		// currency.
		Assert.InRange(Get<Image>("nestingBar").fillAmount, 0.45f, 0.55f);
		Assert.True(Pc.isNesting && !Shown("nestButton"));
		Run(3.2f);
		Assert.True(Shown("eggs"));
		Assert.False(Shown("nestingBar") || Pc.isNesting);
		Assert.Equal(1, PlayerPrefs.GetInt("Nest"));
		Assert.Equal(300, Gm.playerInfo.xpCurrency);
		// Nesting costs half the maximum: 88 - 50, as food had dropped by 2 at 4 s; energy had risen by 3.
		Assert.Equal((38f, 0f), (Pc.foodCurrent, Pc.energyCurrent));
	}

	[Fact]
	public void UpgradeBuysAHealthLevel()
	{
		Start("game", ("xpCurrency", 1000));
		Find("screenUpgrade").SetActive(true);
		EngineLoop.Step();
		Pc.healthCurrent = 10;
		Gm.GetComponent<UpgradeManager>().UpgradeButton("hp");
		EngineLoop.Step();
		// Health level 1 costs 250 (1000 → 750), raises the maximum to 200 and refills health to
		// it.
		Assert.Equal(750, Gm.playerInfo.xpCurrency);
		Assert.Equal((200f, 200f), (Pc.healthMax, Pc.healthCurrent));
		Assert.Equal("400", Get<Text>("healthCountText").text);
		// The upgrade bar shows level over 10, 1 / 10 = 0.1; level 10 is the cap, shown as
		// "bought" in the next test.
		Assert.Equal(0.1f, Get<Image>("barHealthUpgrade").fillAmount);
		Assert.Equal(1, PlayerPrefs.GetInt("healthLvl"));
	}

	[Fact]
	public void UpgradeCostsCapsAndLevelGates()
	{
		Start("game", ("xpCurrency", 20000), ("agilityLvl", 9), ("PLEVEL", 4));
		UpgradeManager um = Gm.GetComponent<UpgradeManager>();
		um.UpgradeButton("ag");
		um.UpgradeButton("ag");
		// From level 9 one buy costs 1100 (20000 → 18900) and reaches the cap; the second buy at
		// level 10 charges nothing.
		Assert.Equal((18900, 10, 1100f), (Gm.playerInfo.xpCurrency, um.agilityLvl, Pc.energyMax));
		Find("screenUpgrade").SetActive(true);
		EngineLoop.Step();
		Assert.Equal("bought", Get<Text>("agilityCountText").text);
		Assert.Equal("200", Get<Text>("foodCountText").text);
		um.UpgradeButton("s1");
		um.UpgradeButton("Horn");
		um.UpgradeButton("fly");
		// At player level 4 the skill, horn and fly upgrades charge nothing, as they are not yet
		// open.
		Assert.Equal(18900, Gm.playerInfo.xpCurrency);
		Gm.playerInfo.PLEVEL = 26;
		um.UpgradeButton("s1");
		um.UpgradeButton("s1");
		Assert.True(Shown("btnHeal") && !Shown("costHeal"));
		um.UpgradeButton("Horn");
		// At level 26 the heal skill and the horn together cost 11000 (18900 → 7900), the horn
		// doubling the damage multiplier.
		Assert.Equal((7900, 2f), (Gm.playerInfo.xpCurrency, Pc.dmg_multiplier));
		Gm.playerInfo.xpCurrency = 6999;
		um.UpgradeButton("s2");
		Assert.Equal(6999, Gm.playerInfo.xpCurrency);
		// A fresh start keeps the bought multiplier and heal button, so these purchases are loaded
		// from the saved keys.
		Start("game");
		Assert.Equal(2f, Pc.dmg_multiplier);
		Assert.True(Shown("btnHeal"));
	}

	[Fact]
	public void KillsRaiseTheXpBarAndLevelUp()
	{
		Start("game", ("XP", 740), ("PLEVEL", 2));
		Put("Dog", 0f, 0.5f, 2f);
		Get<NewBotController>("Dog").health = 5;
		Pc.PlayerAttack();
		Run(0.1f);
		// 740 XP at level 2 plus the kill reaches the 750 threshold; the level-up leaves XP at 0
		// and grants a child point and a skill point.
		Assert.Equal(3, Gm.playerInfo.PLEVEL);
		Assert.Equal(0, Gm.playerInfo.XP);
		Assert.Equal(1, Gm.playerInfo.childAmount);
		Assert.Equal(1, PlayerPrefs.GetInt("AvailableSkillPoints"));
		Assert.NotNull(Get<AudioSource>("soundLvl").lastPlayed);
		Assert.Equal("3", Get<Text>("counterLEVEL").text);
	}

	[Fact]
	public void DeathShowsLoseAndNewLifeRefills()
	{
		Start("game", ("xpCurrency", 300));
		Pc.healthCurrent = 0;
		EngineLoop.Step();
		Assert.True(Shown("screenLose") && !Shown("screenGame"));
		Assert.Equal("400", Get<Text>("textTotem").text);
		Assert.Equal(1, PlayerPrefs.GetInt("Dead"));
		Pc.NewLife();
		Run(0.5f);
		Assert.Equal(Pc.healthMax, Pc.healthCurrent);
		Assert.True(Shown("screenGame") && !Shown("screenLose"));
		Assert.Equal(GameManager.GameState.Play, Gm.gameState);
		Assert.Equal(0, PlayerPrefs.GetInt("Dead"));
		Run(3.6f);
		// 3.6 s after the new life the red fade is off, and a second death shows the lose screen
		// again.
		Assert.False(Get<Image>("FadeRed").enabled);
		Pc.healthCurrent = 0;
		EngineLoop.Step();
		Assert.True(Shown("screenLose"));
	}

	[Fact]
	public void LoadWithDeadSetRestartsTheLevel()
	{
		Start("game", ("Dead", 1), ("xpCurrency", 300), ("healthLvl", 2), ("Nest", 1));
		EngineLoop.Step();
		// With "Dead" set, loading clears the currency, the health upgrade (maximum back to 100)
		// and the nest, then resets the flag.
		Assert.Equal(0, Gm.playerInfo.xpCurrency);
		Assert.Equal(100f, Pc.healthMax);
		Assert.False(Shown("eggs"));
		Assert.Equal(0, PlayerPrefs.GetInt("Dead"));
	}

	[Fact]
	public void WinAndSceneLoads()
	{
		Start("game", ("LevelCurrent", 2));
		Pc.WINWIN();
		Assert.NotNull(Get<AudioSource>("soundWin").lastPlayed);
		Assert.True(Shown("screenWin") && !Shown("GameMenu"));
		// Winning level 2 saves 3 as the current level and 2 as the last one ended; LevelNext then
		// moves on to 4.
		Assert.Equal(3, PlayerPrefs.GetInt("LevelCurrent"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelEnded"));
		Gm.LevelNext();
		EngineLoop.Step();
		Assert.Equal(4, PlayerPrefs.GetInt("LevelCurrent"));
		Assert.Equal(4, PlayerPrefs.GetInt("MaxOpenLevel"));
		EngineLoop.Step();
		Assert.Equal(4, Gm.playerInfo.LevelCurrent);
		Gm.LoadMenu(1);
		EngineLoop.Step();
		Assert.Equal("menu", EngineLoop.sceneName);
		Assert.Null(Find("GameManager"));
		Assert.Equal(1, PlayerPrefs.GetInt("lvls"));
		Start("game");
		Gm.LoadLevel(2);
		EngineLoop.Step();
		Assert.NotNull(Object.FindObjectOfType<gGame>());
	}

	[Fact]
	public void LevelRestartClearsTheProgressKeys()
	{
		Start("game", ("xpCurrency", 300), ("agilityLvl", 3), ("Nest (4)", 1), ("PLEVEL", 4));
		Gm.LevelRestart();
		// Restart removes the upgrade and nest keys at once; two frames later the currency is 0
		// while the player level stays 4.
		Assert.False(PlayerPrefs.HasKey("agilityLvl") || PlayerPrefs.HasKey("Nest (4)"));
		EngineLoop.Step();
		EngineLoop.Step();
		Assert.Equal((0, 4), (Gm.playerInfo.xpCurrency, Gm.playerInfo.PLEVEL));
	}

	[Fact]
	public void OpenGameUrlOpensTheAddress()
	{
		Start("game");
		System.IO.StringWriter output = new System.IO.StringWriter();
		// Console output goes to a string writer so the printed address can be read back; a fresh
		// standard output is restored afterwards so later output still reaches the console.
		System.Console.SetOut(output);
		Gm.OpenGameURL(Gm.gameURL);
		System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Contains("https://example.com/game", output.ToString());
	}

	[Fact]
	public void DewAndNectarPayCurrency()
	{
		Start("game", ("xpCurrency", 10));
		Pc.isDew = true;
		Pc.isNektar = true;
		Pc.AddGold();
		// Dew and nectar together pay 125 (10 → 135) and clear their flags, so the next AddGold
		// pays nothing and 135 + 15 = 150 is saved.
		Assert.Equal(135, Gm.playerInfo.xpCurrency);
		Assert.False(Shown("bntGold") || Pc.isDew || Pc.isNektar);
		Pc.AddGold();
		Gm.AddMoney(15);
		Assert.Equal(150, PlayerPrefs.GetInt("xpCurrency"));
	}

	[Fact]
	public void RadarColoursAnimalsInRange()
	{
		Start("game");
		Put("Dog", 0f, 0.5f, 30f);
		Put("Frog", 0f, 0.3f, 80f);
		EngineLoop.Step();
		Radar radar = Object.FindObjectOfType<Radar>();
		// Each animal's blip is the radar entry at that animal's index in the player's animals
		// array.
		Color Blip(string name) => radar.gr[System.Array.IndexOf(Pc.animals, Find(name))].GetComponent<Image>().color;
		Assert.Equal(Color.red, Blip("Dog"));
		Assert.Equal(Color.yellow, Blip("Rat"));
		// The frog at 80 units is out of radar range, so its blip is fully transparent; the dog at
		// 30 shows red.
		Assert.Equal(0f, Blip("Frog").a);
	}

	[Fact]
	public void KillsCounterShowsDogAndRavenKills()
	{
		Start("game");
		Get<NewBotController>("Dog").TakeDamage(100);
		Find("KillsScreen").SetActive(true);
		EngineLoop.Step();
		Assert.Equal("Dog: 1", Get<Text>("DogText").text);
		Assert.Equal("Raven: 0", Get<Text>("RavenText").text);
	}

	[Fact]
	public void SmallParts()
	{
		Start("game");
		Assert.False(Shown("btnMap"));
		Assert.Equal(EngineLoop.FrameTime, DeltaTimer.deltaTime);
		Assert.Contains(Get<SkinnedMeshRenderer>("Dog").material.mainTexture.name, new[] { "dogGrey", "dogBrown" });
		Find("mark").transform.localPosition = new Vector3(2f, 5f, 0f);
		EngineLoop.Step();
		// After one frame the mark sits at x 10, z 10 whatever its local x, keeping its height of
		// 5.
		Assert.Equal(new Vector3(10f, 5f, 10f), Find("mark").transform.position);
		ProgressBar bar = Pc.nestingBar;
		bar.UpdateValue(0.3f);
		// The bar is shown while the value is below 1 and hidden once it reaches 1.
		Assert.True(bar.gameObject.activeSelf);
		bar.UpdateValue(1f);
		Assert.False(bar.gameObject.activeSelf);
		Start("game", ("GAMEMODE", 1));
		// Game mode 1 is what brings up the map button.
		Assert.True(Shown("btnMap"));
	}

	[Fact]
	public void PlayerTriggerColliderDropsFoodPastElevenUnits()
	{
		Start("game");
		Put("Player", 0f, 0f, -9.5f);
		Run(0.1f);
		Assert.Equal("food", Pc.PTC.coltag);
		// A disabled collider leaves without OnTriggerExit; the target is kept while within 11 units.
		Get<SphereCollider>("Berries").enabled = false;
		Put("Berries", 0f, 0.3f, -4f);
		Run(0.1f);
		Assert.Equal("food", Pc.PTC.coltag);
		Put("Berries", 0f, 0.3f, 5f);
		Run(0.1f);
		// The berries at z -4 are 5.5 units from the bird at z -9.5, so the target stays; at z 5
		// they are 14.5 away, past 11, so it is cleared.
		Assert.Equal("null", Pc.PTC.coltag);
		Assert.Null(Pc.PTC.colobj);
	}
}
