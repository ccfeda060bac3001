/*
 * Whenever it is enabled, shows the Dog and Raven kill counts stored in PlayerPrefs, which read 0
 * if never saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillsCounter : MonoBehaviour {
	public Text DogText;
	public Text RavenText;

	void OnEnable(){
		DogText.text = "Dog: " + PlayerPrefs.GetInt ("DogKills");
		RavenText.text = "Raven: " + PlayerPrefs.GetInt ("RavenKills");
	}
}
