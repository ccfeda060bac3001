/*
 * Picks one texture at random at start and sets it as the main texture of the target's skinned
 * mesh material.
 */
using UnityEngine;

public class RandomTexture : MonoBehaviour
{
	public Texture[] text;

	public GameObject target;

	private void Start()
	{
		Material material = target.GetComponent<SkinnedMeshRenderer>().material;
		material.SetTexture("_MainTex", text[Random.Range(0, text.Length)]);
	}
}
