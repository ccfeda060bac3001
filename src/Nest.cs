/*
 * Lets the player lay eggs in a nest. Entering its trigger makes it the player's nearest nest, and
 * while the player is grounded close by and the nest is empty, the nest button is shown.
 * CreateEggs runs a six-second coroutine that locks walking and fills the nesting bar. It then
 * shows the eggs and saves a flag under the object's name, so the nest loads with eggs next time.
 * The nest costs half the player's maximum food and energy and adds 200 currency.
 */
using System.Collections;
using UnityEngine;

public class Nest : MonoBehaviour
{
	public GameObject mark;

	public GameObject eggs;

	public bool withEggs;

	public bool near;

	private GameObject player;

	private void Start()
	{
		player = PlayerController.Instance.player;
		if (PlayerPrefs.GetInt(base.gameObject.name, 0) == 1)
		{
			withEggs = true;
			eggs.SetActive(true);
		}
	}

	private void Update()
	{
		if (!withEggs && near && PlayerController.Instance.isGround)
		{
			// A squared distance under 8 means within about 2.83 units.
			if ((player.transform.position - base.transform.position).sqrMagnitude < 8f)
			{
				PlayerController.Instance.nestButton.SetActive(true);
			}
			else
			{
				PlayerController.Instance.nestButton.SetActive(false);
			}
		}
	}

	private void OnTriggerEnter(Collider coll)
	{
		if (coll.tag == "Player")
		{
			PlayerController.Instance.nearestNest = this;
			near = true;
		}
	}

	private void OnTriggerExit(Collider coll)
	{
		if (coll.tag == "Player")
		{
			PlayerController.Instance.nearestNest = null;
			near = false;
		}
	}

	public void CreateEggs()
	{
		if (!withEggs)
		{
			StartCoroutine(CreateEggsCoroutine());
		}
	}

	private IEnumerator CreateEggsCoroutine()
	{
		PlayerController.Instance.wc.enabled = false;
		PlayerController.Instance.isNesting = true;
		// withEggs is set before the wait, so another CreateEggs call during the six seconds
		// starts nothing.
		withEggs = true;
		PlayerController.Instance.nestButton.SetActive(false);
		GetComponent<SphereCollider>().enabled = false;
		for (int i = 0; i < 60; i++)
		{
			PlayerController.Instance.nestingBar.UpdateValue(i / 60f);
			yield return new WaitForSeconds(0.1f);
		}
		PlayerController.Instance.nestingBar.UpdateValue(1f);
		eggs.SetActive(true);
		PlayerController.Instance.wc.enabled = true;
		PlayerController.Instance.isNesting = false;
		PlayerPrefs.SetInt(base.gameObject.name, 1);
		// Example: foodMax 100 and foodCurrent 80 give 80 - 50 = 30. The result is never below 0.
		PlayerController.Instance.foodCurrent = Mathf.Max(0f, PlayerController.Instance.foodCurrent - PlayerController.Instance.foodMax * 0.5f);
		PlayerController.Instance.energyCurrent = Mathf.Max(0f, PlayerController.Instance.energyCurrent - PlayerController.Instance.energyMax * 0.5f);
		GameManager.Instance.playerInfo.xpCurrency += 200;
	}
}
