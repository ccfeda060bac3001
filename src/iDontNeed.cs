/*
 * Hides its own object at start when the assigned GameManager's game mode is 0.
 */
using UnityEngine;

public class iDontNeed : MonoBehaviour
{
	public GameManager gm;

	private void Start()
	{
		if (gm.playerInfo.GameMode == 0)
		{
			base.gameObject.SetActive(false);
		}
	}

	private void Update()
	{
	}
}
