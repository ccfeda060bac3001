/*
 * Moves the player's CharacterController from the joystick position shared in GameManager, once
 * per physics step while active is set. Joystick x turns the body 5 degrees per step at full
 * deflection. Joystick y drives forward motion scaled by runSpeed_multiplier. The whole vector is
 * then scaled by movementSpeed, which FlyTrigger resets every frame.
 */
using UnityEngine;

public class WalkingControl : MonoBehaviour
{
	public bool active;

	public Vector2 movement;

	public AudioClip[] birdStepSounds;

	private AudioSource m_AudioSource;

	private CharacterController controller;

	private Vector3 moveDirection;

	private Animator anim;

	private GameManager gm;

	public float movementSpeed = 0.03f;

	private void Start()
	{
		controller = GetComponent<CharacterController>();
		m_AudioSource = GetComponent<AudioSource>();
		gm = GameManager.Instance;
		anim = PlayerController.Instance.animator;
	}

	private void FixedUpdate()
	{
		if (active)
		{
			UpdateMove();
		}
	}

	private void UpdateMove()
	{
		movement = new Vector2(gm.JoyPos.y, -gm.JoyPos.x);
		base.transform.rotation = Quaternion.Euler(0f, base.transform.rotation.eulerAngles.y, 0f);
		base.transform.rotation *= Quaternion.Euler(Vector3.up * -5f * movement.y);
		anim.SetFloat("Forward", gm.JoyPos.y);
		anim.SetFloat("Turn", gm.JoyPos.x * 0.4f);
		moveDirection = new Vector3(0f, -9.8f * Time.deltaTime, movement.x * PlayerController.Instance.runSpeed_multiplier);
		moveDirection = base.transform.rotation * moveDirection;
		// Scaling after rotation shrinks the gravity term too: at movementSpeed 0.03 and a 0.02 s
		// step, the drop is about 0.006 units.
		moveDirection *= movementSpeed;
		Debug.DrawLine(base.transform.position, base.transform.position + moveDirection * 10f);
		controller.Move(moveDirection);
	}
}
