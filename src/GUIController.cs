/*
 * Switches the race screen's panels between play, pause and game-over states and shows short text
 * messages. The game controller calls it to pause the game, to show a win or a loss, and to show
 * checkpoint rewards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GUIController : MonoBehaviour
{


	public GameObject controlGUI;
	public GameObject pauseGUI;
	public GameObject hudGUI;
	public GameObject gameOverGUI;
	public GameObject messages;
	public GameObject restartBtn;

	/// <summary>
	/// The touch controls and HUD are shown only while the game is not paused, and the pause panel
	/// only while it is.
	/// </summary>
	public void Pause (bool pause)
	{
		controlGUI.SetActive (!pause);
		pauseGUI.SetActive (pause);
		hudGUI.SetActive (!pause);
	}

	public void PlayerWin(){
		messages.GetComponent<Text> ().text = "YOU WIN !!!";
		messages.SetActive (true);
		gameOverGUI.SetActive (true);
		// After a win the game-over panel hides its restart button; after a loss it shows it.
		restartBtn.SetActive (false);
	}

	public void PlayerLose(){
		messages.GetComponent<Text> ().text = "YOU LOSE !";
		messages.SetActive (true);
		gameOverGUI.SetActive (true);
		restartBtn.SetActive (true);
	}

	/// <summary>
	/// The reward text stays visible for 2.5 seconds and then hides again.
	/// </summary>
	public void PlayerReward(string message){
		messages.GetComponent<Text> ().text = message;
		StartCoroutine ("ShowAndHide");
	}

	IEnumerator ShowAndHide(){
		messages.SetActive (true);
		yield return new WaitForSeconds (2.5f);
		messages.SetActive (false);
	}


	
}
