/*
 * Shows a fill bar for values below 1 and hides it once a value reaches 1, activating it first if
 * it is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
	public Image imag;

	public void UpdateValue(float value)
	{
		if (!base.gameObject.activeInHierarchy)
		{
			base.gameObject.SetActive(true);
		}
		if (value >= 1f)
		{
			base.gameObject.SetActive(false);
		}
		imag.fillAmount = value;
	}
}
