/*
 * Handles the main menu buttons: it loads the play, garage or exit scenes, opens the More Games
 * ads, and opens the game's Google Play store page.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
	public string playLevel;
	public string exitLevel;
	public string garageLevel;
	public string bundleIdentifier;

	public void OnBtnPlay ()
	{
		Application.LoadLevel (playLevel);
	}

	public void OnBtnMore ()
	{
		// Does nothing if no AdsManager has been created, for example when this scene is started
		// directly.
		if (AdsManager.Instance) {
			AdsManager.Instance.ShowAds (Location.MoreGames);
		}
	}

	public void OnBtnRate ()
	{		
		// The store link is built only when a bundle identifier is set; otherwise a log message is
		// written instead.
		if (bundleIdentifier != string.Empty && !bundleIdentifier.Equals (string.Empty)) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=" + bundleIdentifier);
		} else {
			Debug.Log ("Google Play Game Link not defined");
		}
	}

	public void OnBtnGarage ()
	{
		Application.LoadLevel (garageLevel);
	}

	public void OnBtnExit ()
	{
		Application.LoadLevel (exitLevel);
	}
}
