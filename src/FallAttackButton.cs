/*
 * Screen-space button that follows one target object and lets the player drop onto it. Each frame
 * it moves to the target's projected screen point. It hides both markers when the target is behind
 * the camera or the player is not hunting, and otherwise shows them by distance. Attack casts a
 * ray from the player toward the target; on a matching hit it passes the target to
 * PlayerController.Instance.PlayerFall and removes itself. The button also destroys itself once
 * its target is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class FallAttackButton : MonoBehaviour {

	public GameObject target;


	private GameObject player;

	public Image smallTarget;
	public Image bigTarget;

	private Camera mainCamera;

	// Use this for initialization
	void Start () {
		player = PlayerController.Instance.player;

		mainCamera = Camera.main;
	
		GetComponent<RectTransform> ().sizeDelta = new Vector2 (Screen.height * 0.1f, Screen.height * 0.1f);

		smallTarget.enabled = true;
		bigTarget.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (target == null) {
			Destroy (gameObject);
			return;
		}
		
		transform.position = mainCamera.WorldToScreenPoint (target.transform.position);

		Vector3 screenPosition = transform.position;

		// z is the depth in front of the camera, so a target behind the camera gives a negative
		// value and its projected point would be mirrored.
		if (screenPosition.z > 0 && PlayerController.Instance.isHunting)
		{
			float distToPlayer = (player.transform.position - target.transform.position).sqrMagnitude;
			
			// These are squared distances: the small marker shows within about 44.7 units (2000 =
			// 44.7²) and the big one within about 14.1 units (200 = 14.1²), so the big marker only
			// appears while the small one is also shown.
			if (distToPlayer < 2000){
				smallTarget.enabled = true;
			}
			else
				smallTarget.enabled = false;
			
			
			if (distToPlayer < 200)
				bigTarget.enabled = true;
			else
				bigTarget.enabled = false;
		}
		else {
			smallTarget.enabled = false;
			bigTarget.enabled = false;
		}
	}

	public void Attack()
	{

		if (!PlayerController.Instance.isHunting)
			return;

		bool victim = false;
		// If the button's own Image is disabled, no ray is cast and victim stays false.
		if (this.GetComponent<Image> ().enabled)
		{
			Ray ray = new Ray (player.transform.position, target.transform.position - player.transform.position);
			Debug.DrawRay (ray.origin, ray.direction);

			RaycastHit hit;
			// The mask keeps every layer except layer 20.
			int mask = 1 << 20;
			mask = ~mask;
			// The Ray constructor normalizes its direction, so the ray reaches 20 world units
			// however far away the target is.
			if(Physics.Raycast (ray, out hit, 20, mask))
			{
				// A hit counts only when the hit collider's name appears inside the target's name.
				victim = target.name.Contains (hit.collider.name);
				print(hit.collider.name);
			}
			else{
				victim = false;
				print(target.name);
			}
		}
		
		
		if (victim)
		{
			PlayerController.Instance.PlayerFall (target);
			
			Destroy (gameObject);
		}
	}
}
