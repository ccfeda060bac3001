/*
 * A short-lived hit box: each time it is enabled it lives for half a second, and the first
 * Animal-tagged collider it touches is passed to act before the object disables itself.
 */
using UnityEngine;
using UnityEngine.Events;

public class WeaponTrigger : MonoBehaviour
{
	public UnityAction<GameObject> act;

	private float liveTimer;

	private void OnEnable()
	{
		liveTimer = 0.5f;
	}

	private void OnTriggerEnter(Collider coll)
	{
		if (coll.tag == "Animal")
		{
			act(coll.gameObject);
			base.gameObject.SetActive(false);
		}
	}

	private void Update()
	{
		if (liveTimer > 0f)
		{
			liveTimer -= Time.deltaTime;
			if (liveTimer <= 0f)
			{
				base.gameObject.SetActive(false);
			}
		}
	}
}
