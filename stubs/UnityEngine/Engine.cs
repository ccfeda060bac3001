// Stand-in for the Unity engine: time, logging, saved preferences, screen, camera, sound, animation and materials.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }

		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

		public static void DrawRay(Vector3 start, Vector3 dir)
		{
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color = default)
		{
		}
	}

	/// <summary>Int and float values kept in a text file, one "i|f key value" line each, written by Save.</summary>
	public static class PlayerPrefs
	{
		static string path = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		public static string filePath
		{
			get => path;
			set
			{
				path = value;
				values = null;
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							string[] part = line.Split('\t');
							values[part[1]] = part[0] == "i" ? (object)int.Parse(part[2], CultureInfo.InvariantCulture) : float.Parse(part[2], CultureInfo.InvariantCulture);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

		public static void SetInt(string key, int value) => Values[key] = value;

		public static void SetFloat(string key, float value) => Values[key] = value;

		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static void DeleteKey(string key) => Values.Remove(key);

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				lines.Add(string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}", kv.Value is int ? "i" : "f", kv.Key, kv.Value));
			}
			File.WriteAllLines(path, lines);
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main => Array.Find(FindObjectsOfType<Camera>(), c => c.CompareTag("MainCamera"));

		/// <summary>Perspective projection: x and y in pixels, z the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Screen.height / 2f / MathF.Tan(fieldOfView * MathF.PI / 360f);
			return new Vector3(Screen.width / 2f + v.x * f / v.z, Screen.height / 2f + v.y * f / v.z, v.z);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;

		public AudioClip lastPlayed { get; private set; }

		public void Play() => lastPlayed = clip;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetTrigger(string name) => parameters[name] = true;

		public void SetBool(string name, bool value) => parameters[name] = value;

		public void SetFloat(string name, float value) => parameters[name] = value;
	}

	public class AnimationState
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState state))
				{
					states[name] = state = new AnimationState();
				}
				return state;
			}
		}

		public void Play(string animation) => playing = animation;

		public void CrossFade(string animation) => Play(animation);

		public bool IsPlaying(string name) => playing == name;
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}

		public void SetTexture(string name, Texture value)
		{
			if (name == "_MainTex")
			{
				mainTexture = value;
			}
		}
	}

	public class SkinnedMeshRenderer : Component
	{
		public Material sharedMaterial;
		Material own;

		// Reading material gives the renderer its own copy, as in Unity.
		public Material material => own ??= new Material(sharedMaterial);
	}
}
