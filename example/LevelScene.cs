using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The level game's scene (build index 2): gGame, its screens and the six level prefabs.
/// </summary>
public static class LevelScene
{
	public static void Build()
	{
		Transform prefabs = Obj("Levels", active: false).transform;
		GameObject[] levels = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			levels[i] = Obj("level" + (i + 1), prefabs);
		}
		for (int i = 1; i <= 3; i++)
		{
			Sphere<SphereCollider>(Obj("Uroz" + i, levels[0].transform, new Vector3(i * 5f, 0f, 10f), "Uroz"), 1f);
			Sphere<SphereCollider>(Obj("Uroz" + i, levels[3].transform, new Vector3(i * -5f, 0f, 10f), "Uroz"), 1f);
		}
		Obj("car1", levels[2].transform, new Vector3(0f, 0f, -5f)).AddComponent<CarController>();
		for (int id = 1; id <= 3; id++)
		{
			GameObject point = Obj("gPoint" + id, levels[2].transform, new Vector3(id * 10f, 0f, 0f));
			point.AddComponent<gPoint>().id = id;
			Sphere<SphereCollider>(point, 2f);
			Obj("p" + id, levels[2].transform, new Vector3(id * 10f, 0f, 20f));
		}

		GameObject player = Obj("Player", position: new Vector3(0f, 0f, -20f), tag: "Player");
		Sphere<SphereCollider>(player, 1f);

		Transform canvas = Ui("Canvas", null).transform;
		GameObject screenGame = Ui("screenGame", canvas);
		GameObject textScore = Label("textScore", screenGame.transform).gameObject;
		GameObject textTime = Label("textTime", screenGame.transform, active: false).gameObject;
		Btn("btnPause", screenGame.transform);
		GameObject screenPause = Ui("screenPause", canvas, false);
		GameObject screenWin = Ui("screenWin", canvas, false);
		Label("WinText", screenWin.transform, "Level complete");
		Picture("stars", screenWin.transform);
		Btn("btnLevels", screenWin.transform);
		GameObject screenLose = Ui("screenLose", canvas, false);
		Label("LoseText", screenLose.transform, "Level failed");
		Btn("btnReload", screenLose.transform);
		GameObject screenTut = Ui("screenTut", canvas);
		foreach (string s in new[] { "Title", "TitleSh", "Txt", "TxtSh" })
		{
			Label(s, screenTut.transform);
		}
		Btn("btnPlay", screenTut.transform);

		gGame game = Obj("gGame").AddComponent<gGame>();
		game.stars = new[] { new Sprite { name = "stars0" }, new Sprite { name = "stars1" }, new Sprite { name = "stars2" }, new Sprite { name = "stars3" } };
		game.tutStr = new[]
		{
			"Clear every Uroz.",
			"Score 185 points.",
			"Score 200 points before the rival car takes the last checkpoint.",
			"Clear every Uroz.",
			"Score 125 points.",
			"Score 250 points in 240 seconds."
		};
		game.level = levels;
		game.player = player;
		game.screenGame = screenGame;
		game.screenPause = screenPause;
		game.screenWin = screenWin;
		game.screenLose = screenLose;
		game.screenTut = screenTut;
		game.textScore = textScore;
		game.textTime = textTime;
	}
}
