/*
 * Each frame a short downward ray from this object reports the tag below, and that tag switches
 * the player between ground and air. While grounded with nothing below, time is counted and
 * PlayerController.Fly is called once it passes 0.99 seconds. While airborne, the ground button is
 * refreshed every half second. WalkingControl's speed is also set every frame, and nearly stopped
 * on water.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlyTrigger : MonoBehaviour
{
	public List<GameObject> inTrigger;

	public GameObject btnGRND;

	private float inAirTimer;

	private float checkGroundTimer;

	private GameObject player;

	private string raycastDown;

	private WalkingControl walkingControl;

	private void Start()
	{
		inTrigger = new List<GameObject>();
		player = PlayerController.Instance.player;
		inAirTimer = 0f;
		walkingControl = player.GetComponent<WalkingControl>();
	}

	private void Update()
	{
		raycastDown = RaycastDown();
		if (PlayerController.Instance.isGround && raycastDown == string.Empty)
		{
			inAirTimer += DeltaTimer.deltaTime;
			if (inAirTimer > 0.99f)
			{
				PlayerController.Instance.Fly();
			}
		}
		else if (!PlayerController.Instance.isGround)
		{
			inAirTimer = 0f;
			checkGroundTimer -= DeltaTimer.deltaTime;
			if (checkGroundTimer <= 0f)
			{
				checkGroundTimer = 0.5f;
				if (raycastDown == "water" || raycastDown == string.Empty)
				{
					btnGRND.SetActive(false);
				}
				else
				{
					btnGRND.SetActive(true);
				}
			}
		}
		else
		{
			inAirTimer = 0f;
		}
		walkingControl.movementSpeed = 0.03f;
		if (PlayerController.Instance.isGround && raycastDown == "water")
		{
			walkingControl.movementSpeed = 0.00001f;
		}
	}

	private string RaycastDown()
	{
		Ray ray = new Ray(base.transform.position, new Vector3(0f, -0.5f, 0f));
		// The mask 2048 is inverted, so the ray hits every layer except the one whose bit it sets.
		int layerMask = 2048;
		layerMask = ~layerMask;
		Debug.DrawLine(ray.origin, ray.origin + ray.direction, Color.red);
		if (Physics.Raycast(ray, out var hitInfo, 0.5f, layerMask))
		{
			return hitInfo.collider.gameObject.tag;
		}
		return string.Empty;
	}
}
