using UnityEngine;

/// <summary>
/// The player's money, kept in PlayerPrefs so that rewards add up from race to race.
/// </summary>
public class PlayerMoney : MonoBehaviour
{
	public void AddMoney (int money)
	{
		PlayerPrefs.SetInt ("PlayerMoney", PlayerPrefs.GetInt ("PlayerMoney") + money);
	}
}
