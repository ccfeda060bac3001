/*
 * Drives the level scene through EngineLoop and checks its start state, win and lose rules, star
 * awards, scene loading and checkpoint order. Each test sets saved keys such as "pclevel" through
 * Start before the scene begins, then unpauses with SetPause(false) so that Run advances play. The
 * Scene base gives every test its own PlayerPrefs file, so saved values never carry over between
 * tests.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelGameTests : Scene
{
	/// <summary>
	/// Looked up on every access, so it follows each new Start and is null once the level scene is
	/// unloaded.
	/// </summary>
	static gGame Game => Object.FindObjectOfType<gGame>();

	static string Say(string name) => Get<Text>(name).text;

	[Fact]
	public void LevelStartsPausedBehindItsTutorial()
	{
		Start("level", ("pclevel", 3));
		Assert.NotNull(Find("car1"));
		Assert.False(Shown("Uroz1"));
		Assert.Equal(("LEVEL 3", "LEVEL 3"), (Say("Title"), Say("TitleSh")));
		Assert.Equal(Game.tutStr[2], Say("Txt"));
		Assert.Equal("Score: 0/200", Say("textScore"));
		Assert.True(Game.isPaused());
		Assert.Equal(0f, Time.timeScale);
		Game.SetPause(false);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void LevelRules()
	{
		Start("level");
		Game.SetPause(false);
		foreach (GameObject uroz in GameObject.FindGameObjectsWithTag("Uroz"))
		{
			Object.Destroy(uroz);
		}
		Run(0.7f);
		Assert.True(Shown("screenWin"));

		Start("level", ("pclevel", 2));
		Game.SetPause(false);
		Game.AddScore(184);
		// Level 2 needs 185, so 184 stays short of a win and one more point reaches it.
		Assert.Equal("Score: 184/185", Say("textScore"));
		Run(0.7f);
		Assert.False(Shown("screenWin"));
		Game.AddScore(1);
		Run(0.7f);
		Assert.True(Shown("screenWin"));

		Start("level", ("pclevel", 3));
		Game.SetPause(false);
		Get<CarController>("car1").botPoint = 32;
		Run(0.7f);
		Assert.True(Shown("screenLose"));

		Start("level", ("pclevel", 6));
		Game.SetPause(false);
		Run(10f);
		// Ten seconds in, the time text starts at 229; 231 more seconds pass its end, which must
		// lose rather than win.
		Assert.StartsWith("Time: 229:", Say("textTime"));
		Run(231f);
		Assert.True(Shown("screenLose") && !Shown("screenWin"));
	}

	[Fact]
	public void WinGivesStarsFromTheTimeLeftAndKeepsTheBest()
	{
		// Pairs of elapsed seconds and expected stars; since lvl5 starts at 1, a zero-star win
		// must leave the saved value at 1.
		foreach ((float seconds, int stars) in new[] { (10f, 3), (210f, 2), (240f, 1), (260f, 0) })
		{
			Start("level", ("pclevel", 5), ("lvl5", 1));
			Game.SetPause(false);
			Run(seconds);
			Game.AddScore(125);
			Run(0.7f);
			Assert.Equal("stars" + stars, Get<Image>("stars").sprite.name);
			Assert.Equal(System.Math.Max(stars, 1), PlayerPrefs.GetInt("lvl5"));
			Assert.Equal((5, 5), (PlayerPrefs.GetInt("pclevel"), PlayerPrefs.GetInt("pelevel")));
			Assert.True(Game.isPaused() && !Shown("screenGame"));
		}
	}

	[Fact]
	public void MenusAndReloadLoadTheirScenes()
	{
		Start("level");
		Game.LoadMenu();
		EngineLoop.Step();
		Assert.Equal("#1", EngineLoop.sceneName);
		Assert.Equal(1f, Time.timeScale);
		Start("level");
		Game.LoadLevelsMenu();
		EngineLoop.Step();
		Assert.Null(Game);
		Start("level");
		Game.AddScore(5);
		Game.ReloadLevel();
		// This short run lets the reload finish, and the new scene shows a fresh score of zero.
		Run(0.04f);
		Assert.Equal("#2", EngineLoop.sceneName);
		Assert.Equal("Score: 0", Say("textScore"));
	}

	[Fact]
	public void CheckpointsMoveTheCarInOrder()
	{
		Start("level", ("pclevel", 3));
		Game.SetPause(false);
		CarController car = Get<CarController>("car1");
		// At x = 20 the car keeps checkpoint 0; at x = 10 it advances to p1 and reaches it within
		// three seconds.
		Put("Player", 20f, 0f, 0f);
		Run(0.1f);
		Assert.Equal(0, car.botPoint);
		Put("Player", 10f, 0f, 0f);
		Run(0.1f);
		Assert.Equal(1, car.botPoint);
		Assert.Equal(Find("p1").transform.position, car.botPT);
		Run(3f);
		Assert.Equal(car.botPT, car.transform.position);
	}
}
