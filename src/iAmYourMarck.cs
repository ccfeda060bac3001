/*
 * Keeps this object over its parent on the horizontal plane while keeping its own height, every
 * frame when followAlways is set and otherwise once at start.
 */
using UnityEngine;

public class iAmYourMarck : MonoBehaviour
{
	private Transform pl;

	public bool followAlways = true;

	private void Start()
	{
		pl = base.transform.parent;
		if (!followAlways)
		{
			base.transform.position = new Vector3(pl.position.x, base.transform.position.y, pl.position.z);
		}
	}

	private void Update()
	{
		if (followAlways)
		{
			base.transform.position = new Vector3(pl.position.x, base.transform.position.y, pl.position.z);
		}
	}
}
