using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: registers the scene builders, runs the frames and takes typed commands,
/// one a line. Each command but step is followed by one frame, then the screen is printed.
/// </summary>
public static class Program
{
	public static void RegisterScenes()
	{
		EngineLoop.RegisterScene("game", 3, GameScene.Build);
		EngineLoop.RegisterScene("level", 2, LevelScene.Build);
	}

	public static void Main(string[] args)
	{
		RegisterScenes();
		EngineLoop.Start(args.Length > 0 ? args[0] : "game");
		EngineLoop.Step();
		PrintScreen();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line);
			string reply;
			try
			{
				reply = Command(line);
			}
			catch (Exception e)
			{
				// As the engine's console does, a script's exception is printed and play goes on.
				reply = e.GetType().Name + ": " + e.Message;
			}
			if (reply != null)
			{
				Console.WriteLine(reply);
				continue;
			}
			PrintScreen();
		}
		PlayerPrefs.Save();
	}

	/// <summary>Runs one command; returns a value read, or what was wrong with the command, else null.</summary>
	public static string Command(string line)
	{
		string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words[0] == "step")
		{
			if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
			{
				return "step takes the seconds to run";
			}
			EngineLoop.Run(seconds);
			return null;
		}
		Transform[] all = UnityEngine.Object.FindObjectsOfType<Transform>(true);
		Transform found = Array.Find(all, t => t.name == words[0] && t.gameObject.activeInHierarchy) ?? Array.Find(all, t => t.name == words[0]);
		if (found == null)
		{
			return "No object named " + words[0];
		}
		string[] member = words.Length > 1 ? words[1].Split('.') : new string[0];
		object target = member.Length != 2 ? null : member[0] == "GameObject" ? found.gameObject
			: ComponentsOf(found.gameObject).FirstOrDefault(c => c.GetType().Name == member[0]);
		if (target == null)
		{
			return "No component " + (words.Length > 1 ? words[1] : "named") + " on " + words[0];
		}
		string value = words.Length > 2 ? words[2] : null;
		Type type = target.GetType();
		MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == member[1] && m.GetParameters().Length == (value == null ? 0 : 1));
		FieldInfo field = type.GetField(member[1]);
		PropertyInfo property = type.GetProperty(member[1]);
		try
		{
			if (method != null)
			{
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { Parse(value, method.GetParameters()[0].ParameterType) }, null);
			}
			else if (field != null && value != null)
			{
				field.SetValue(target, Parse(value, field.FieldType));
			}
			else if (property != null && property.CanWrite && value != null)
			{
				property.SetValue(target, Parse(value, property.PropertyType));
			}
			else if (value == null && (field != null || property != null && property.CanRead))
			{
				// A read runs no frame.
				return words[1] + " = " + Show(field != null ? field.GetValue(target) : property.GetValue(target));
			}
			else
			{
				return "No member " + words[1] + " that takes " + (value ?? "no value") + " on " + words[0];
			}
		}
		catch (Exception e) when (e is FormatException || e is InvalidCastException || e is IndexOutOfRangeException)
		{
			return "Can't read " + value + " for " + words[1];
		}
		EngineLoop.Step();
		return null;
	}

	static IEnumerable<Component> ComponentsOf(GameObject go) => UnityEngine.Object.FindObjectsOfType<Component>(true).Where(c => c.gameObject == go);

	static object Parse(string value, Type type)
	{
		float[] n = type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color)
			? value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray() : null;
		if (type == typeof(Vector2))
		{
			return new Vector2(n[0], n[1]);
		}
		if (type == typeof(Vector3))
		{
			return new Vector3(n[0], n[1], n[2]);
		}
		if (type == typeof(Color))
		{
			return new Color(n[0], n[1], n[2], n[3]);
		}
		return type == typeof(string) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	/// <summary>A value in the form the commands take; an object by its name, a material with its colour and texture.</summary>
	static string Show(object value)
	{
		switch (value)
		{
			case null:
				return "null";
			case Vector2 v:
				return Numbers(v.x, v.y);
			case Vector3 v:
				return Numbers(v.x, v.y, v.z);
			case Color c:
				return Numbers(c.r, c.g, c.b, c.a);
			case Material m:
				return m.name + " (color " + Show(m.color) + ", mainTexture " + Show(m.mainTexture) + ")";
			case UnityEngine.Object o:
				return o ? o.name : "null";
			case string s:
				return s;
			case IEnumerable e:
				return "[" + string.Join("; ", e.Cast<object>().Select(Show)) + "]";
			case IFormattable f:
				return f.ToString(null, CultureInfo.InvariantCulture);
		}
		Type type = value.GetType();
		return type.IsValueType && !type.IsPrimitive
			? "{ " + string.Join(", ", type.GetFields().Select(f => f.Name + " = " + Show(f.GetValue(value)))) + " }"
			: value.ToString();
	}

	static string Numbers(params float[] n) => string.Join(",", n.Select(f => f.ToString(CultureInfo.InvariantCulture)));

	/// <summary>The screen, plainly: each active Text, the fill of each active bar and the active buttons.</summary>
	public static void PrintScreen()
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "--- {0:F2} s, scene {1} ---", Time.time, EngineLoop.sceneName.TrimStart('#')));
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			Console.WriteLine(text.name + ": " + text.text);
		}
		IEnumerable<string> bars = UnityEngine.Object.FindObjectsOfType<Image>()
			.Where(i => i.name.Contains("bar", StringComparison.OrdinalIgnoreCase))
			.Select(i => i.name + " " + i.fillAmount.ToString("F2", CultureInfo.InvariantCulture));
		Console.WriteLine("bars: " + string.Join(", ", bars));
		Console.WriteLine("buttons: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.name)));
	}
}
