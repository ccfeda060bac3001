/*
 * Keeps one screen-space attack button for each eligible bot and decides whether the hint object
 * is shown. CreateFallAttackButton parents a new button under this object and links it both ways
 * with its bot. Update shows the hint only while hunting and while any live button has its big
 * marker enabled.
 */
using UnityEngine;
using System.Collections.Generic;


public class FallAttackController : MonoBehaviour {
	public FallAttackButton attackButtonPrefab;
	public GameObject hintObject;

	private static FallAttackController _instance;

	/// <summary>
	/// Lazy singleton: it uses the scene's instance if there is one, and otherwise creates a bare
	/// object carrying this component.
	/// </summary>
	public static FallAttackController Instance{
		get{
			if (_instance == null) {
				
				_instance = FindObjectOfType<FallAttackController> ();
				
				if (_instance == null){
					
					GameObject go = new GameObject ("Canvas/FallAttackController");
					
					_instance = go.AddComponent <FallAttackController> ();
				}
			}
			return _instance;
		}
	}

	private List<GameObject> allFallAttackButtons;

	// Use this for initialization
	void Start () {
		allFallAttackButtons = new List<GameObject> ();
	}
	
	// Update is called once per frame
	void Update () {
		bool showHint = false;

		if (PlayerController.Instance.isHunting && allFallAttackButtons.Count >= 1) {
			for(int i = 0; i < allFallAttackButtons.Count; i ++){
				// Buttons destroy themselves but stay in the list, and destroyed entries compare
				// equal to null, so they are skipped here.
				if(allFallAttackButtons[i] != null && allFallAttackButtons[i].GetComponent<FallAttackButton> ().bigTarget.enabled){
					showHint = true;
					break;
				}
			}
		}

		hintObject.SetActive (showHint);
	}


	public void CreateFallAttackButton(NewBotController target)
	{
		// Only bots named exactly Rat or Frog get a button.
		if (target.name == "Rat" || target.name == "Frog" ) {
			FallAttackButton newFallAttackButton = Instantiate (attackButtonPrefab, Vector3.zero, Quaternion.identity);
			newFallAttackButton.target = target.gameObject;
			newFallAttackButton.transform.SetParent (transform);
			
			target.button = newFallAttackButton;
			
			allFallAttackButtons.Add (newFallAttackButton.gameObject);
		}
	}
}
