using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen flash: StartFade shows the image opaque and it fades out in about 0.9 s, as
/// fadeStats does.
/// </summary>
public class FadeRed : MonoBehaviour
{
	private Image im;

	private void Awake()
	{
		im = GetComponent<Image>();
	}

	public void StartFade()
	{
		im.enabled = true;
		Color color = im.color;
		color.a = 1f;
		im.color = color;
	}

	private void Update()
	{
		if (im.color.a > 0f)
		{
			Color color = im.color;
			color.a -= Time.deltaTime * 1.1f;
			im.color = color;
		}
	}
}
