using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes the objects a scene holds. Art is blank placeholders.
/// </summary>
public static class Build
{
	public static GameObject Obj(string name, Transform parent = null, Vector3 position = default, string tag = "Untagged", bool active = true)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.SetParent(parent);
		go.transform.localPosition = position;
		go.SetActive(active);
		return go;
	}

	public static GameObject Ui(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<RectTransform>();
		go.transform.SetParent(parent);
		go.SetActive(active);
		return go;
	}

	public static Text Label(string name, Transform parent, string text = "", bool active = true)
	{
		Text label = Ui(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	public static Image Picture(string name, Transform parent, bool active = true) => Ui(name, parent, active).AddComponent<Image>();

	public static GameObject Btn(string name, Transform parent, bool active = true)
	{
		GameObject go = Picture(name, parent, active).gameObject;
		go.AddComponent<Button>();
		return go;
	}

	public static T Sphere<T>(GameObject go, float radius, bool trigger = true) where T : Collider, new()
	{
		T c = go.AddComponent<T>();
		c.isTrigger = trigger;
		if (c is SphereCollider s)
		{
			s.radius = radius;
		}
		if (c is CapsuleCollider k)
		{
			k.radius = radius;
		}
		return c;
	}

	public static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip };
		return source;
	}

	public static Animation Anim(GameObject go)
	{
		Animation anim = go.AddComponent<Animation>();
		anim["attack"].length = 0.5f;
		anim["death"].length = 1f;
		return anim;
	}
}
