/*
 * Runs one race level. It places the selected car at the start point, pauses and resumes the game,
 * and handles the game-over buttons. It also receives the StartTimer, CheckpointTriggered and
 * FinishLineTriggered messages that Checkpoints sends to the object tagged MAIN, and the TimeIsOut
 * message from Timer. A win needs the finish line to be reached while the timer still has time
 * left; it pays rewardForWin and records the level as complete in PlayerPrefs.
 */
using UnityEngine;

public class GameContrller : MonoBehaviour
{
	public int currentLevelIndex;
	public Transform startPoint;
	public PlayerMoney money;
	public Timer timer;

	public float timeToWin;
	public int rewardForCheckpoint;
	public int rewardForWin;
	public GameObject[] cars;

	bool isPause;
	GUIController guiCtrl;
	bool isGameOver;
	string menuSceneName = "menu";
	string loadingScene = "loading";
	string menuScene = "menu";

	/// <summary>
	/// The car is placed in Awake, so it is at the start point before any Start runs.
	/// </summary>
	void Awake ()
	{
		LoadCar ();
	}

	void Start ()
	{
		guiCtrl = GetComponent<GUIController> ();
		// isPause starts false, so this shows the controls and HUD and hides the pause panel.
		guiCtrl.Pause (isPause);
		timer.SetTime (timeToWin);
	}

	void Update ()
	{
		// Escape is ignored once the race has ended, so pausing cannot resume time on the
		// game-over screen.
		if (Input.GetKeyUp (KeyCode.Escape) && !isGameOver) {
			SetPause ();
		}
	}

	void LoadCar ()
	{
		int index = 0;
		// Index 0 is used when no car has been selected yet.
		if (PlayerPrefs.HasKey ("SelectedCarIndex")) {
			index = PlayerPrefs.GetInt ("SelectedCarIndex");
		}
		foreach (GameObject go in cars) {
			go.SetActive (false);
		}
		GameObject car = cars [index];
		car.SetActive (true);
		car.transform.position = startPoint.position;
		car.transform.rotation = startPoint.rotation;
	}

	void SetPause ()
	{
		// Audio, the GUI and time scale all follow the same flag, so each call either pauses all
		// three or resumes all three.
		isPause = !isPause;
		AudioListener.pause = isPause;
		guiCtrl.Pause (isPause);
		if (isPause) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

	public void AddMoney (int _money)
	{
		money.AddMoney (_money);
	}

	#region GUI controller
	public void OnBtnRestart ()
	{
		// This toggles the pause off and restores time scale 1 before the loading scene runs.
		SetPause ();
		// The loading scene receives the name of the level to reload through the playerLevel key.
		PlayerPrefs.SetString ("playerLevel", Application.loadedLevelName);
		Application.LoadLevel (loadingScene);

	}

	public void OnBtnContinue ()
	{
		SetPause ();
	}

	public void OnBtnExit ()
	{
		SetPause ();
		Application.LoadLevel (menuScene);
	}

	/// <summary>
	/// The game-over state sets the time scale to 0 directly rather than through isPause, so it is
	/// reset here by hand.
	/// </summary>
	public void OnBtnRestartGameOver ()
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
		PlayerPrefs.SetString ("playerLevel", Application.loadedLevelName);
		Application.LoadLevel (loadingScene);
	}

	public void OnBtnMenuGameOver ()
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel (menuScene);
	}
	#endregion

	#region GameController

	void StartTimer ()
	{
		timer.StartTimer ();
	}

	void CheckpointTriggered ()
	{
		money.AddMoney (rewardForCheckpoint);
		guiCtrl.PlayerReward ("+" + rewardForCheckpoint);
	}

	void FinishLineTriggered ()
	{
		// Reaching the finish with no time left does nothing here; TimeIsOut handles that loss.
		if (timer.GetTime () > 0) {
			timer.SaveTime ();
			isGameOver = true;
			Time.timeScale = 0;
			AudioListener.pause = true;
			money.AddMoney (rewardForWin);
			// For currentLevelIndex 0 this writes Level0Complete = 1, which unlocks the second
			// level in SelectLevelController.
			PlayerPrefs.SetInt ("Level" + currentLevelIndex + "Complete", 1);
			//show game over screen
			guiCtrl.PlayerWin ();
		}
	}

	void TimeIsOut ()
	{
		isGameOver = true;
		Time.timeScale = 0;
		AudioListener.pause = true;
		//show game over screen
		guiCtrl.PlayerLose ();
	}

	#endregion
}
