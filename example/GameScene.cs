using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Scene "game", the bird game: the objects and the references a scene sets for its scripts.
/// </summary>
public static class GameScene
{
	public static void Build()
	{
		// Prefabs wait under an inactive holder; their clones are live.
		Transform prefabs = Obj("Prefabs", active: false).transform;

		GameObject ground = Obj("Ground", position: new Vector3(0f, -1000f, 0f), tag: "ground");
		ground.layer = 12;
		Sphere<SphereCollider>(ground, 1000f, false);
		// A lake: a sphere whose top stands 0.05 above the ground, about 10 units around x = 40.
		GameObject water = Obj("Water", position: new Vector3(40f, -999.95f, 0f), tag: "water");
		water.layer = 12;
		Sphere<SphereCollider>(water, 1000f, false);
		Transform stPos = Obj("stPos").transform;
		GameObject cam = Obj("Main Camera", position: new Vector3(0f, 30f, -30f), tag: "MainCamera");
		cam.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
		cam.AddComponent<Camera>();
		Obj("DeltaTimer").AddComponent<DeltaTimer>();
		foreach (string s in new[] { "soundLvl", "soundRespawn", "soundPlayerAttack", "soundPunch", "soundWin" })
		{
			Sound(Obj(s), s);
		}

		GameObject player = Obj("Player", position: new Vector3(0f, 10f, 0f), tag: "Player");
		player.layer = 20;
		player.AddComponent<Rigidbody>();
		player.AddComponent<CharacterController>();
		Sound(player, "birdStep");
		Animator animator = player.AddComponent<Animator>();
		FlyingControl fc = player.AddComponent<FlyingControl>();
		fc.eatSound = new AudioClip { name = "eat" };
		player.AddComponent<WalkingControl>();
		neutralToAlly herd = player.AddComponent<neutralToAlly>();
		Sphere<SphereCollider>(player, 1f);
		PlayerTriggerCollider ptc = Obj("PTC", player.transform, new Vector3(0f, 0.5f, 1.5f)).AddComponent<PlayerTriggerCollider>();
		PlayerTriggerCollider ptcBack = Obj("PTCBack", player.transform, new Vector3(0f, 0.5f, -1.5f)).AddComponent<PlayerTriggerCollider>();
		WeaponTrigger weapon = Obj("Weapon", player.transform, new Vector3(0f, 0.5f, 1.5f), active: false).AddComponent<WeaponTrigger>();
		foreach (Component part in new Component[] { ptc, ptcBack, weapon })
		{
			part.gameObject.layer = 20;
			Sphere<SphereCollider>(part.gameObject, 1f);
		}
		FlyTrigger flyTrigger = Obj("FlyTrigger", player.transform, new Vector3(0f, 0.2f, 0f)).AddComponent<FlyTrigger>();
		Transform trForward = Obj("trForward", player.transform, new Vector3(0f, 0f, 2f)).transform;
		GameObject trails = Obj("trails", player.transform, active: false);

		GameObject fade = Picture("FadeRed", null).gameObject;
		fade.GetComponent<Image>().color = new Color(1f, 0f, 0f, 0f);
		FadeRed fadeRed = fade.AddComponent<FadeRed>();

		Transform canvas = Ui("Canvas", null).transform;
		Transform hud = Ui("screenGame", canvas).transform;
		Text currency = Label("CurrencyText", hud, "0");
		Text level = Label("counterLEVEL", hud, "1");
		Text textLvl = Label("textLvl", hud);
		Image xpBar = Picture("xpBar", hud);
		Image barHealth = Picture("barHealth", hud);
		Image barEnergy = Picture("barEnergy", hud);
		Image barFood = Picture("barFood", hud);
		fadeStats[] warnings = new fadeStats[4];
		string[] warningNames = { "inHp", "ibEn", "inFd", "inWt" };
		for (int i = 0; i < 4; i++)
		{
			warnings[i] = Picture(warningNames[i], hud).gameObject.AddComponent<fadeStats>();
		}
		GameObject btnFly = Btn("btnFly", hud, false);
		GameObject btnGRND = Btn("btnGRND", hud, false);
		GameObject btnTurbo = Btn("btnTurbo", hud, false);
		Btn("btnAttack", hud);
		GameObject btnFood = Btn("btnFood", hud, false);
		GameObject btnDown = Btn("btnDown", hud, false);
		GameObject nestButton = Btn("nestButton", hud, false);
		GameObject btnGetAlly = Btn("btnGetAlly", hud, false);
		GameObject btnGetChild = Btn("btnGetChild", hud, false);
		GameObject btnHeal = Btn("btnHeal", hud, false);
		GameObject btnSwipe = Btn("btnSwipe", hud, false);
		GameObject btnBeckAttack = Btn("btnBeckAttack", hud);
		GameObject btnSearch = Btn("btnSearch", hud, false);
		GameObject bntGold = Btn("bntGold", hud);
		Btn("btnKills", hud);
		Btn("btnUpgrades", hud);
		GameObject nestingBar = Picture("nestingBar", hud, false).gameObject;
		nestingBar.AddComponent<ProgressBar>().imag = nestingBar.GetComponent<Image>();
		Radar radar = Ui("Radar", hud).AddComponent<Radar>();
		radar.gr = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			radar.gr[i] = Picture("blip" + i, radar.transform).gameObject;
		}

		GameObject menu = Ui("GameMenu", canvas);
		Btn("btnPause", menu.transform);
		GameObject screenPause = Ui("screenPause", canvas, false);
		Label("PauseText", screenPause.transform, "Pause");
		GameObject screenWin = Ui("screenWin", canvas, false);
		Label("WinText", screenWin.transform, "You win");
		Btn("btnNext", screenWin.transform);
		GameObject screenLose = Ui("screenLose", canvas, false);
		Text textTotem = Label("textTotem", screenLose.transform);
		Btn("btnNewLife", screenLose.transform);
		GameObject tutorial = Ui("tutorial", canvas, false);
		Label("TutorialText", tutorial.transform, "Walk with the joystick, fly, hunt and build your herd.");
		Btn("btnTutorialOk", tutorial.transform);
		GameObject kills = Ui("KillsScreen", canvas, false);
		KillsCounter counter = kills.AddComponent<KillsCounter>();
		counter.DogText = Label("DogText", kills.transform);
		counter.RavenText = Label("RavenText", kills.transform);
		Transform shop = Ui("screenUpgrade", canvas, false).transform;
		GameObject[] skillCosts = { Label("costHeal", shop, "1000").gameObject, Label("costSwipe", shop, "7000").gameObject, Label("costSearch", shop, "3000").gameObject };
		GameObject mapButton = Btn("btnMap", hud);

		FallAttackController falls = Ui("FallAttackController", canvas).AddComponent<FallAttackController>();
		falls.hintObject = Label("hint", canvas, "Tap a marker to dive", false).gameObject;
		GameObject marker = Btn("FallAttackButton", prefabs);
		falls.attackButtonPrefab = marker.AddComponent<FallAttackButton>();
		falls.attackButtonPrefab.smallTarget = Picture("smallTarget", marker.transform);
		falls.attackButtonPrefab.bigTarget = Picture("bigTarget", marker.transform);

		GameObject gmObject = Obj("GameManager");
		GameManager gm = gmObject.AddComponent<GameManager>();
		PlayerController pc = gmObject.AddComponent<PlayerController>();
		UpgradeManager um = gmObject.AddComponent<UpgradeManager>();
		gmObject.AddComponent<IfYouBuyItIGiveYouMoney>().bonus = 500;
		mapButton.AddComponent<iDontNeed>().gm = gm;

		gm.screenGame = hud.gameObject;
		gm.screenPause = screenPause;
		gm.screenWin = screenWin;
		gm.screenLose = screenLose;
		gm.bntGold = bntGold;
		gm.PL = player;
		gm.gameURL = "https://example.com/game";
		gm.CurrencyText = currency;
		gm.xpBar = xpBar;
		gm.totObj = tutorial;

		pc.player = player;
		pc.runSpeed = 1f;
		pc.attackSpeed = 5f;
		pc.Damage = 5;
		pc.timeTurboMax = 5f;
		pc.trForward = trForward;
		pc.textTotem = textTotem;
		pc.btnFly = btnFly;
		pc.btnTurbo = btnTurbo;
		pc.trails = trails;
		pc.barHealth = barHealth;
		pc.barEnergy = barEnergy;
		pc.barFood = barFood;
		pc.counterLEVEL = level;
		pc.PTC = ptc;
		pc.PTCBack = ptcBack;
		pc.btnFood = btnFood;
		pc.animator = animator;
		pc.inHp = warnings[0];
		pc.ibEn = warnings[1];
		pc.inFd = warnings[2];
		pc.inWt = warnings[3];
		pc.btnHeal = btnHeal.GetComponent<Button>();
		pc.btnSwipe = btnSwipe.GetComponent<Button>();
		pc.btnBeckAttack = btnBeckAttack.GetComponent<Button>();
		pc.btnDown = btnDown;
		pc.stPos = stPos;
		pc.botMaterials = new[] { new Material { name = "prey" }, new Material { name = "hunter" } };
		pc.fallAttackSound = new AudioClip { name = "fallAttack" };
		pc.nestButton = nestButton;
		pc.FadeDeath = fade;
		pc.weaponTrigger = weapon;
		pc.stayAnims = new[] { "Idle" };

		um.barHealthUpgrade = Picture("barHealthUpgrade", shop);
		um.barWaterUpgrade = Picture("barWaterUpgrade", shop);
		um.barAgilityUpgrade = Picture("barAgilityUpgrade", shop);
		um.barFoodUpgrade = Picture("barFoodUpgrade", shop);
		um.healthCountText = Label("healthCountText", shop);
		um.waterCountText = Label("waterCountText", shop);
		um.agilityCountText = Label("agilityCountText", shop);
		um.foodCountText = Label("foodCountText", shop);
		um.btnHeal = btnHeal;
		um.btnSwipe = btnSwipe;
		um.btnSearch = btnSearch;
		um.SkillsCostTexts = skillCosts;

		flyTrigger.btnGRND = btnGRND;
		herd.btnGetAlly = btnGetAlly;
		herd.btnGetChild = btnGetChild;
		herd.plGm = gmObject;
		herd.fadeToSex = fadeRed;
		herd.textLvl = textLvl.gameObject;
		herd.allyConvas = Ui("allyConvas", prefabs);
		Label("herdText", herd.allyConvas.transform, "Not enough herd points");
		herd.hChild = Bear("hChild", prefabs, Vector3.zero);

		GameObject nest = Obj("Nest", position: new Vector3(10f, 0f, 10f));
		Sphere<SphereCollider>(nest, 2f);
		Nest nestPart = nest.AddComponent<Nest>();
		nestPart.mark = Obj("mark", nest.transform, new Vector3(0f, 5f, 0f));
		nestPart.mark.AddComponent<iAmYourMarck>();
		nestPart.eggs = Obj("eggs", nest.transform, active: false);
		Sphere<SphereCollider>(Obj("Berries", position: new Vector3(0f, 0.3f, -8f), tag: "food"), 0.5f);

		GameObject raven = Obj("Raven", position: new Vector3(-30f, 10f, 30f), tag: "Animal");
		Sound(raven, "raven");
		FlyingBotController bot = raven.AddComponent<FlyingBotController>();
		bot.anim = Anim(raven);
		bot.SoundAttack = new AudioClip { name = "ravenAttack" };
		Sphere<SphereCollider>(raven, 8f);
		Prey("Rat", new Vector3(15f, 0.3f, -10f), 3f);
		Prey("Frog", new Vector3(-15f, 0.3f, -10f), 3f);
		NewBotController dog = Prey("Dog", new Vector3(25f, 0.5f, 25f), 20f);
		dog.aggressive = true;
		dog.damage = 10f;
		RandomTexture skin = dog.gameObject.AddComponent<RandomTexture>();
		skin.target = dog.gameObject;
		skin.text = new[] { new Texture { name = "dogGrey" }, new Texture { name = "dogBrown" } };
		dog.gameObject.AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material { name = "dog" };
		Bear("Bear", null, new Vector3(-10f, 0f, 10f));
	}

	static NewBotController Prey(string name, Vector3 position, float health)
	{
		GameObject go = Obj(name, position: position, tag: "Animal");
		NewBotController bot = go.AddComponent<NewBotController>();
		bot.anim = Anim(go);
		bot.health = health;
		Sphere<SphereCollider>(go, 0.5f);
		return bot;
	}

	static GameObject Bear(string name, Transform parent, Vector3 position)
	{
		GameObject bear = Obj(name, parent, position, "neutral");
		allyScript ally = bear.AddComponent<allyScript>();
		ally.anim = Anim(bear);
		ally.turnSpeed = 30f;
		ally.damage = 5f;
		ally.stayAnims = new[] { "Idle" };
		ally.horseTexture = new[] { new Texture { name = "bearBrown" } };
		ally.mat = bear.AddComponent<SkinnedMeshRenderer>();
		ally.mat.sharedMaterial = new Material { name = "bear" };
		Sphere<SphereCollider>(bear, 10f).enabled = false;
		CapsuleCollider body = Sphere<CapsuleCollider>(bear, 0.8f);
		body.center = new Vector3(0f, 0.86f, 0.27f);
		return bear;
	}
}
