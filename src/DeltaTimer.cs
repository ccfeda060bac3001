/*
 * Copies the frame's Time.deltaTime into a static field each Update so other code can read it.
 */
using UnityEngine;

public class DeltaTimer : MonoBehaviour {

	public static float deltaTime;

	void Update () {
		deltaTime = Time.deltaTime;
	}
}
