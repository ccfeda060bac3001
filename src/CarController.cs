using UnityEngine;

/// <summary>
/// The rival car of the level game. gPoint sets the checkpoint it has reached and the point it
/// heads for next.
/// </summary>
public class CarController : MonoBehaviour
{
	public int botPoint;

	public Vector3 botPT;

	public float speed = 10f;

	private void Update()
	{
		if (botPoint > 0)
		{
			base.transform.position = Vector3.MoveTowards(base.transform.position, botPT, speed * Time.deltaTime);
		}
	}
}
