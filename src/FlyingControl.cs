/*
 * Moves the player's flying character with a CharacterController in FixedUpdate, and only while
 * active is set. In normal flight it turns the GameManager joystick input into pitch, yaw and roll
 * and pushes the character forward. When fall is set it dives straight at fallObject instead,
 * damages and destroys it on contact, and plays the eat sound. While the component is enabled, the
 * Wave coroutine raises the animator's Forward value at random intervals.
 */
using UnityEngine;
using System.Collections;

public class FlyingControl : MonoBehaviour {

	public bool active;

	public bool fall;

	public float flyingSpeed = 1f;
	public float turnSpeed = 2f;

	public Vector2 movement;

	public AudioClip[] birdFlyingSounds;
	public AudioClip eatSound;
	private AudioSource m_AudioSource;

	CharacterController controller;

	Vector3 moveDirection;

	Animator anim;
	GameManager gm;

	Coroutine waveCoroutine;

	void Start () {
		controller = GetComponent<CharacterController>();

		m_AudioSource = GetComponent<AudioSource> ();
		gm = GameManager.Instance;
		anim = PlayerController.Instance.animator;
	}

	void OnEnable(){
		waveCoroutine = StartCoroutine (Wave ());
	}

	void OnDisable(){
		if (waveCoroutine != null)
			StopCoroutine (waveCoroutine);
	}


	IEnumerator Wave(){
		while(true){
			if(!anim){
				anim = PlayerController.Instance.animator;
			}
			if(enabled){
				anim.SetFloat("Forward", 0.9f);
			}
			// Forward is held at 0.9 for 0.4 to 0.8 seconds and then at 0 for 2 to 5 seconds;
			// WaitForSeconds runs on scaled time, so the loop stalls while timeScale is 0.
			yield return new WaitForSeconds(Random.Range(0.4f,0.8f));
			anim.SetFloat("Forward", 0);
			yield return new WaitForSeconds(Random.Range(2f,5f));
		}
	}


	void FixedUpdate () {
		if (active)
		{
			if (fall)
			{
				UpdateFall ();
			}
			else
			{
				UpdateMove ();
			}
		}
	}

	public GameObject fallObject;


	void UpdateFall () {
		transform.rotation = Quaternion.LookRotation(fallObject.transform.position - transform.position);

		anim.SetFloat("Forward", 0);
		anim.SetFloat("Turn", 0);
		anim.SetBool ("Fall", true);

		// Contact means a squared distance below 1, that is, closer than one unit.
		if ((fallObject.transform.position - transform.position).sqrMagnitude < 1){
			fallObject.GetComponent<NewBotController>().TakeDamage(PlayerController.Instance.Damage);

			Destroy(fallObject);

			fall = false;

			fallObject = null;

			anim.SetBool("Fall", false);

			GetComponent<AudioSource>().clip = eatSound;
			GetComponent<AudioSource>().Play();
		}

		// The dive goes 1.5 times faster than normal flight and moves a fixed amount per physics
		// step, with no deltaTime factor.
		moveDirection = new Vector3(0, 0, flyingSpeed * 1.5f* PlayerController.Instance.runSpeed_multiplier);
		moveDirection = transform.rotation * moveDirection;
		
		controller.Move(moveDirection);
	}



	void UpdateMove(){
		// movement.x, from joystick y, drives pitch; movement.y, from negated joystick x, drives
		// yaw and roll.
		movement = new Vector2 (gm.JoyPos.y, -gm.JoyPos.x);
		
		Vector3 backupRotation = transform.rotation.eulerAngles;

		// Rebuilding from yaw alone each step drops the last step's pitch and roll, so tilt never
		// accumulates and only heading carries over.
		transform.rotation = Quaternion.Euler (0, transform.rotation.eulerAngles.y, 0);

		// Example with turnSpeed 2: full forward stick (JoyPos.y = 1) tilts the nose up by 30
		// degrees; full right stick (JoyPos.x = 1) adds 4 degrees of yaw per step and rolls by -30
		// degrees.
		transform.rotation *= Quaternion.Euler(Vector3.right * -30 * movement.x );
		transform.rotation *= Quaternion.Euler(Vector3.up * -1 * movement.y * turnSpeed * 2);
		transform.rotation *= Quaternion.Euler(Vector3.forward * 30 * movement.y);
		
		anim.SetFloat("Forward", gm.JoyPos.y);
		anim.SetFloat("Turn", 0);

			moveDirection = new Vector3(0, 0, flyingSpeed * PlayerController.Instance.runSpeed_multiplier);
			// In FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 seconds with
			// flyingSpeed 1 and a multiplier of 1, each step moves 0.4 units.
			moveDirection = transform.rotation * moveDirection * Time.deltaTime * 20;
			
			controller.Move(moveDirection);
	}
}
