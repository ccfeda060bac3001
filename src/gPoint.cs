/*
 * Numbered checkpoint trigger that advances car1 through checkpoints in order. On Start it caches
 * the position of the object named p plus its id. When the Player enters, it sets on and, if car1
 * is at the previous checkpoint, moves the car's botPoint and botPT to this one.
 */
using UnityEngine;

public class gPoint : MonoBehaviour {
	public int id;
	public bool on;
	public Vector3 _pv=Vector3.zero;

	// Use this for initialization
	void Start () {
		if (GameObject.Find ("p" + id.ToString ()) != null) {
			_pv = GameObject.Find ("p" + id.ToString ()).transform.position;
		}
	}
	
	void OnTriggerEnter(Collider coll) {
		if (coll.tag=="Player" && GameObject.Find ("p" + id.ToString ()) != null) {
			on = true;

			GameObject car = GameObject.Find ("car1");
			if (car != null) 
			{
				// Order is strict: for example, checkpoint 3 only advances a car whose botPoint is
				// 2.
				if (car.GetComponent<CarController> ().botPoint == id - 1)
				{
					car.GetComponent<CarController> ().botPoint = id;
					car.GetComponent<CarController> ().botPT = _pv;
				}
			}

		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
