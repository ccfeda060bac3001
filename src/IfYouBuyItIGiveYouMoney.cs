using UnityEngine;

/// <summary>
/// The one-time bonus of the tutorial's end. GameManager.SaveTutor calls getMoney while "money" is 0.
/// </summary>
public class IfYouBuyItIGiveYouMoney : MonoBehaviour
{
	public int bonus;

	public void getMoney()
	{
		GameManager.Instance.AddMoney(bonus);
		PlayerPrefs.SetInt("money", bonus);
	}
}
