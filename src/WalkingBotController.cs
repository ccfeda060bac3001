/*
 * Moves a ground animal in one of two modes, chosen by isAlly. An ally follows the player to
 * within 8 units, and while the player is under 100 units away it chases an enemy that entered its
 * trigger, hitting it at random when close. A non-ally wanders near its start point, with its
 * states flipped by rare random rolls. Pitch and roll are cleared every frame so the body stays
 * upright.
 */
using UnityEngine;

public class WalkingBotController : MonoBehaviour
{
	public bool isAlly;

	public bool needFight;

	public int lvlNeed;

	public float turnSpeed;

	private bool changeRot;

	private bool changeStand;

	private bool changeWalkRot;

	public Animation anim;

	private GameObject pl;

	private GameObject enemy;

	public float damage;

	private Vector3 startPos;

	public Texture[] horseTexture;

	public SkinnedMeshRenderer mat;

	public string[] stayAnims;

	private void Start()
	{
		pl = GameObject.Find("Player");
		startPos = base.transform.position;
		// Only a roll of 1, one chance in ten, starts the animal walking; every other roll leaves
		// changeStand false.
		int standRoll = Random.Range(0, 10);
		if (standRoll == 0)
		{
			changeStand = false;
		}
		if (standRoll == 1)
		{
			changeStand = true;
		}
		mat.material.mainTexture = horseTexture[Random.Range(0, horseTexture.Length)];
	}

	private void Update()
	{
		base.transform.eulerAngles = new Vector3(0f, base.transform.eulerAngles.y, 0f);
		if (isAlly)
		{
			if (enemy != null && Vector3.Distance(base.transform.position, pl.transform.position) < 100f)
			{
				// An enemy that is no longer aggressive or has died is dropped, and the ally goes
				// back to the player.
				if (enemy.GetComponent<NewBotController>().aggressive && enemy.GetComponent<NewBotController>().health > 0f)
				{
					base.transform.rotation = Quaternion.LookRotation(enemy.transform.position - base.transform.position, Vector3.up);
					if (Vector3.Distance(base.transform.position, enemy.transform.position) > 3f)
					{
						anim.CrossFade("WalkFoward");
						// Chasing, and catching up while an enemy is still held, runs at 1.7 × 6 ≈
						// 10.2 units a second; otherwise the ally follows at 1.7.
						base.transform.position += base.transform.forward * 1.7f * 6f * Time.deltaTime;
					}
					else
					{
						anim.CrossFade("Hop");
						// One chance in 100 per frame, so the hit rate depends on frame rate: at
						// 60 frames a second, about one hit every 1.7 seconds.
						if (Random.Range(0, 100) == 0)
						{
							enemy.GetComponent<NewBotController>().TakeDamage(damage);
						}
					}
				}
				else
				{
					enemy = null;
					base.transform.rotation = Quaternion.LookRotation(pl.transform.position - base.transform.position, Vector3.up);
					if (Vector3.Distance(base.transform.position, pl.transform.position) > 8f)
					{
						base.transform.position += base.transform.forward * 1.7f * 6f * Time.deltaTime;
						anim.CrossFade("WalkFoward");
					}
					else if (!anim.IsPlaying("WalkFoward"))
					{
						anim.CrossFade(stayAnims[Random.Range(0, stayAnims.Length)]);
					}
				}
			}
			else
			{
				base.transform.rotation = Quaternion.LookRotation(pl.transform.position - base.transform.position, Vector3.up);
				if (Vector3.Distance(base.transform.position, pl.transform.position) > 8f)
				{
					anim.CrossFade("WalkFoward");
					base.transform.position += base.transform.forward * 1.7f * 1f * Time.deltaTime;
				}
				else if (!anim.IsPlaying("WalkFoward"))
				{
					anim.CrossFade(stayAnims[Random.Range(0, stayAnims.Length)]);
				}
			}
			return;
		}
		// Each flag is set true only on a roll of 200 and false only on a roll of 0, out of 201
		// values, so a given state ends with one chance in 201 per frame.
		int standRoll = Random.Range(0, 201);
		if (standRoll == 0)
		{
			changeStand = false;
		}
		if (standRoll == 200)
		{
			changeStand = true;
		}
		if (changeStand)
		{
			int directionRoll = Random.Range(0, 201);
			if (directionRoll == 0)
			{
				changeRot = false;
			}
			if (directionRoll == 200)
			{
				changeRot = true;
			}
			int turnRoll = Random.Range(0, 201);
			if (turnRoll == 0)
			{
				changeWalkRot = false;
			}
			if (turnRoll == 200)
			{
				changeWalkRot = true;
			}
			if (changeWalkRot)
			{
				if (changeRot)
				{
					base.transform.rotation = Quaternion.Euler(0f, base.transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime, 0f);
				}
				else
				{
					base.transform.rotation = Quaternion.Euler(0f, base.transform.rotation.eulerAngles.y - turnSpeed * Time.deltaTime, 0f);
				}
			}
			anim.Play("WalkFoward");
			base.transform.position += base.transform.forward * Time.deltaTime;
			// Beyond 10 units from startPos, the animal also turns at twice turnSpeed toward lower
			// yaw each frame.
			if (Vector3.Distance(base.transform.position, startPos) > 10f)
			{
				base.transform.rotation = Quaternion.Euler(0f, base.transform.rotation.eulerAngles.y - turnSpeed * 2f * Time.deltaTime, 0f);
			}
		}
		else if (!anim.IsPlaying("WalkFoward"))
		{
			anim.CrossFade(stayAnims[Random.Range(0, stayAnims.Length)]);
		}
	}

	private void OnTriggerEnter(Collider coll)
	{
		// Update keeps to aggressive, living enemies.
		if (coll.GetComponent<NewBotController>() != null)
		{
			enemy = coll.gameObject;
		}
	}
}
