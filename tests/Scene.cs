using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scenes with its own PlayerPrefs file and a fixed random seed.
/// </summary>
public abstract class Scene : IDisposable
{
	static Scene() => Program.RegisterScenes();

	protected Scene()
	{
		PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		UnityEngine.Random.InitState(7);
	}

	public void Dispose() => File.Delete(PlayerPrefs.filePath);

	protected static GameManager Gm => GameManager.Instance;

	protected static PlayerController Pc => PlayerController.Instance;

	protected static GameObject Player => Pc.player;

	/// <summary>Starts a scene after setting saved keys; the bird game starts past its tutorial unless "tutor" is given.</summary>
	protected static void Start(string scene, params (string key, int value)[] prefs)
	{
		if (scene == "game")
		{
			PlayerPrefs.SetInt("tutor", 1);
		}
		foreach ((string key, int value) in prefs)
		{
			PlayerPrefs.SetInt(key, value);
		}
		EngineLoop.Start(scene);
		EngineLoop.Step();
	}

	protected static void Run(float seconds) => EngineLoop.Run(seconds);

	/// <summary>An active object of that name, else an inactive one.</summary>
	protected static GameObject Find(string name) =>
		GameObject.Find(name) ?? Array.Find(UnityEngine.Object.FindObjectsOfType<Transform>(true), t => t.name == name)?.gameObject;

	protected static T Get<T>(string name) => Find(name).GetComponent<T>();

	protected static bool Shown(string name) => GameObject.Find(name) != null;

	/// <summary>Puts an object at a place, as a scene or the player's movement does.</summary>
	protected static void Put(string name, float x, float y, float z) => Find(name).transform.position = new Vector3(x, y, z);
}
