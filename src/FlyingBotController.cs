/*
 * Drives a flying enemy that wanders around its start point until the player enters its trigger.
 * While the player is airborne, it then steers toward a point beside and ahead of the player and,
 * at close range, runs a repeating attack loop. Wandering and attacking run as coroutines that are
 * stopped and restarted when the mode changes. Update applies forward motion at the current speed
 * every frame, and once dead the bot only sinks.
 */
using System.Collections;
using UnityEngine;

public class FlyingBotController : NewBotController
{
	public float distance;

	private Vector3 playerTargetOffset;

	private void Start()
	{
		pl = GameObject.Find("Player");
		sound = GetComponent<AudioSource>();
		startPos = base.transform.position;
		StartCoroutine(Walking());
	}

	private IEnumerator Walking()
	{
		while (true)
		{
			// Past freedomDistance from startPos the bot turns back toward it; inside that range
			// it picks a random heading.
			if (Vector3.Distance(base.transform.position, startPos) > freedomDistance)
			{
				base.transform.rotation = Quaternion.LookRotation((startPos - base.transform.position).normalized);
			}
			else
			{
				base.transform.rotation = Quaternion.Euler(0f, Random.Range(0f, 360f), 0f);
			}
			speed = 1f;
			anim.CrossFade("walk");
			yield return new WaitForSeconds(Random.Range(0.5f, 4.5f));
			speed = 0f;
			anim.CrossFade("idle");
			yield return new WaitForSeconds(Random.Range(0.5f, 2.5f));
		}
	}

	private IEnumerator Attacking()
	{
		while (true)
		{
			anim.CrossFade("attack");
			PlaySound(SoundAttack);
			GameObject.Find("FadeRed").GetComponent<FadeRed>().StartFade();
			PlayerController.Instance.healthCurrent -= damage * PlayerController.Instance.dmg_multiplier;
			yield return new WaitForSeconds(anim["attack"].length);
			anim.CrossFade("walk");
			// The wait after the animation fills out the rest of attackTime, so one hit lands per
			// attackTime.
			yield return new WaitForSeconds(attackTime - anim["attack"].length);
		}
	}

	private void Update()
	{
		if (!isDead)
		{
			if (aggressive)
			{
				if (PlayerController.Instance.isGround)
				{
					aggressive = false;
					StopAllCoroutines();
					// When the player lands, wandering restarts around a point 11 units above the
					// current position, so turning back toward startPos also pulls the bot upward.
					startPos = base.transform.position + new Vector3(0f, 11f, 0f);
					StartCoroutine(Walking());
					attacking = false;
					return;
				}
				Vector3 toTarget = pl.transform.position + playerTargetOffset - base.transform.position;
				distance = toTarget.sqrMagnitude;
				// Distances are compared squared: an attack starts within 1 unit and pursuit
				// resumes from about 2.45 units (the root of 6). Between the two, the current mode
				// is kept.
				if (toTarget.sqrMagnitude < 1f && !attacking)
				{
					print("close");
					StartCoroutine(Attacking());
					attacking = true;
					speed = 5f * (1f + 0.2f * PlayerController.Instance.runSpeed_multiplier);
				}
				else if (toTarget.sqrMagnitude >= 6f)
				{
					StopAllCoroutines();
					attacking = false;
					anim.CrossFade("walk");
					speed = 10f;
					Debug.DrawRay(base.transform.position, base.transform.position + toTarget);
				}
				base.transform.rotation = Quaternion.LookRotation(toTarget.normalized);
			}
			base.transform.position += base.transform.forward * Time.deltaTime * speed;
		}
		else
		{
			base.transform.position -= new Vector3(0f, 0.5f, 0f);
		}
	}

	private void OnTriggerEnter(Collider coll)
	{
		if (coll.tag == "Player")
		{
			aggressive = true;
			playerTargetOffset = coll.gameObject.transform.right * Random.Range(0.2f, 0.6f) * (Random.Range(0f, 1f) < 0.5f ? 1 : -1) + coll.gameObject.transform.forward * 2f;
		}
	}

	private void OnTriggerExit(Collider coll)
	{
		if (coll.tag == "Player")
		{
			aggressive = false;
			StopAllCoroutines();
			startPos = base.transform.position;
			StartCoroutine(Walking());
		}
	}
}
