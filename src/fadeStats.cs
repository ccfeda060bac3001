/*
 * Fades the image's alpha to zero over about 0.9 seconds, then resets it to opaque white and fades
 * again while sas counts down, giving sas extra flashes.
 */
using UnityEngine;
using UnityEngine.UI;

public class fadeStats : MonoBehaviour
{
	public int sas;

	private Image im;

	private void Start()
	{
		im = GetComponent<Image>();
	}

	private void Update()
	{
		if (im.color.a > 0f)
		{
			Color color = im.color;
			color.a -= Time.deltaTime * 1.1f;
			im.color = color;
		}
		else if (sas > 0)
		{
			im.color = new Color(1f, 1f, 1f, 1f);
			sas--;
		}
	}
}
