/*
 * Plays races on RaceScene and checks the rules through what the scene shows: timer text,
 * messages, which panels are active, time scale, audio pause and PlayerPrefs. The constructor runs
 * after Clean's reset, so each test starts with empty PlayerPrefs, money included, unless it sets
 * them. PassAll takes a car over the start line and then, ten seconds later, over both
 * checkpoints, after which the finish is open and money stands at 100.
 */
using UnityEngine;
using Xunit;

public class RaceTests : Clean
{
	RaceScene race;

	public RaceTests ()
	{
		race = new RaceScene ();
	}

	int Money {
		get { return PlayerPrefs.GetInt ("PlayerMoney"); }
	}

	/// <summary>
	/// Two checkpoints at 50 each make 100.
	/// </summary>
	void PassAll (GameObject car)
	{
		race.Pass (race.startLine, car);
		Engine.Run (10);
		race.Pass (race.checkpoints [0], car);
		race.Pass (race.checkpoints [1], car);
		Engine.Frame ();
	}

	[Fact]
	public void RaceStartPlacesTheChosenCarAndShowsControls ()
	{
		PlayerPrefs.SetInt ("SelectedCarIndex", 1);
		// A rotation other than identity shows that the chosen car takes the start point's
		// rotation as well as its position.
		race.startPoint.transform.rotation = new Quaternion { y = 1 };
		Engine.Frame ();
		Assert.False (race.cars [0].activeSelf);
		Assert.True (race.cars [1].activeSelf);
		Assert.Equal (race.startPoint.transform.position, race.cars [1].transform.position);
		Assert.Equal (1, race.cars [1].transform.rotation.y);
		Assert.True (race.controls.activeSelf && race.hud.activeSelf);
		Assert.False (race.pause.activeSelf);
		Assert.Equal ("Time: 60.0", race.Text (race.timer));
	}

	[Fact]
	public void WithNoCarChosenTheFirstRaces ()
	{
		// No SelectedCarIndex reads as 0, the first car.
		Engine.Frame ();
		Assert.True (race.cars [0].activeSelf);
		Assert.False (race.cars [1].activeSelf);
	}

	[Fact]
	public void CheckpointsPayOnceForCarsAndOpenTheFinishAfterTheLast ()
	{
		Engine.Frame ();
		Assert.False (race.finish.activeSelf || race.building.activeSelf);
		race.Pass (race.startLine, race.cars [0]);
		Engine.Run (1);
		Assert.Equal ("Time: 59.0", race.Text (race.timer));
		// A collider on the start point, which is not tagged Car, earns nothing.
		race.Pass (race.checkpoints [0], race.startPoint.AddComponent<Collider> ().gameObject);
		Assert.Equal (0, Money);
		race.Pass (race.checkpoints [0], race.cars [0]);
		// A second pass over the same checkpoint pays nothing more.
		race.Pass (race.checkpoints [0], race.cars [0]);
		Engine.Frame ();
		Assert.Equal (50, Money);
		Assert.Equal ("+50", race.Text (race.messages));
		Assert.True (race.messages.activeSelf);
		Assert.False (race.finish.activeSelf);
		Engine.Run (2.6f);
		Assert.False (race.messages.activeSelf);
		// The finish opens within the pass itself, with no frame between.
		race.Pass (race.checkpoints [1], race.cars [0]);
		Assert.True (race.finish.activeSelf && race.building.activeSelf);
	}

	[Fact]
	public void FinishInTimeWins ()
	{
		Engine.Frame ();
		PassAll (race.cars [0]);
		race.Pass (race.finish, race.cars [0]);
		Engine.Run (1);
		// Ten seconds from the start line give 60 − 10 = 50.0, and the second after the finish
		// adds nothing because timeScale is 0; money is 100 + 500 = 600.
		Assert.Equal ("Time: 50.0", race.Text (race.timer));
		Assert.Equal (0, Time.timeScale);
		Assert.True (AudioListener.pause);
		Assert.Equal (600, Money);
		Assert.Equal (1, PlayerPrefs.GetInt ("Level0Complete"));
		Assert.Equal ("YOU WIN !!!", race.Text (race.messages));
		Assert.True (race.gameOver.activeSelf && race.messages.activeSelf);
		Assert.False (race.restartBtn.activeSelf);
	}

	[Fact]
	public void TimerCountsDownAndTheLossFreezesTheGame ()
	{
		race.restartBtn.SetActive (false);
		// Before the start line the clock stays at 60.0.
		Engine.Run (5);
		Assert.Equal ("Time: 60.0", race.Text (race.timer));
		race.Pass (race.startLine, race.cars [0]);
		// 15.5 s after the start line leave 44.5.
		Engine.Run (15.5f);
		Assert.Equal ("Time: 44.5", race.Text (race.timer));
		PassAll (race.cars [0]);
		// About 25.5 s have passed by now, so 50 more run past 60.
		Engine.Run (50);
		Assert.Equal ("Time is out ", race.Text (race.timer));
		Assert.Equal ("YOU LOSE !", race.Text (race.messages));
		// The loss turns the restart button on again although the test turned it off.
		Assert.True (race.restartBtn.activeInHierarchy);
		Assert.Equal (0, Time.timeScale);
		Assert.True (AudioListener.pause);
		// Passing the finish after the loss pays nothing and marks no level complete.
		race.Pass (race.finish, race.cars [0]);
		Assert.Equal (100, Money);
		Assert.False (PlayerPrefs.HasKey ("Level0Complete"));
	}

	[Fact]
	public void TestModeShowsTimeSinceLoadAndNeverTimesOut ()
	{
		race.game.timer.testMode = true;
		Engine.Frame ();
		race.Pass (race.startLine, race.cars [0]);
		// 70 s past the load, plus one frame, still shows 70.0 to one decimal.
		Engine.Run (70);
		Assert.Equal ("Time: 70.0", race.Text (race.timer));
		Assert.Equal (1, Time.timeScale);
		Assert.False (race.gameOver.activeSelf);
	}

	[Fact]
	public void EscapeTogglesPauseAndPauseButtonsLeave ()
	{
		Engine.Frame ();
		Engine.Press (KeyCode.Escape);
		Engine.Run (0.1f);
		Assert.True (race.pause.activeSelf);
		Assert.False (race.controls.activeSelf || race.hud.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.True (AudioListener.pause);
		race.game.OnBtnContinue ();
		Assert.False (race.pause.activeSelf || AudioListener.pause);
		Assert.Equal (1, Time.timeScale);
		Engine.Press (KeyCode.Escape);
		Engine.Run (0.1f);
		// Restart stores "level1" under playerLevel, loads "loading" and sets timeScale back to 1.
		race.game.OnBtnRestart ();
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("level1", PlayerPrefs.values ["playerLevel"]);
		Assert.Equal ("loading", Application.loadedLevelName);
		// The load destroyed the old scene, so a new one is built for the exit.
		race = new RaceScene ();
		Engine.Frame ();
		Engine.Press (KeyCode.Escape);
		Engine.Run (0.1f);
		race.game.OnBtnExit ();
		Assert.False (AudioListener.pause);
		Assert.Equal ("menu", Application.loadedLevelName);
	}

	[Fact]
	public void AfterGameOverEscapeIsIgnoredAndButtonsRestoreTime ()
	{
		Engine.Frame ();
		PassAll (race.cars [0]);
		race.Pass (race.finish, race.cars [0]);
		// Once the game is over, Escape opens no pause panel.
		Engine.Press (KeyCode.Escape);
		Engine.Run (0.1f);
		Assert.False (race.pause.activeSelf);
		Assert.Equal (0, Time.timeScale);
		race.game.OnBtnRestartGameOver ();
		Assert.Equal (1, Time.timeScale);
		Assert.False (AudioListener.pause);
		Assert.Equal ("level1", PlayerPrefs.values ["playerLevel"]);
		Assert.Equal ("loading", Application.loadedLevelName);
		// timeScale is forced to 0 again so the next check shows the menu button restores it.
		Time.timeScale = 0;
		race.game.OnBtnMenuGameOver ();
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("menu", Application.loadedLevelName);
	}

	[Fact]
	public void MoneyAddsUpAcrossRaces ()
	{
		Engine.Frame ();
		PassAll (race.cars [0]);
		// PlayerPrefs outlive the new scene: 100 + 50 + 7 = 157.
		race = new RaceScene ();
		Engine.Frame ();
		race.Pass (race.startLine, race.cars [0]);
		race.Pass (race.checkpoints [0], race.cars [0]);
		race.game.AddMoney (7);
		Assert.Equal (157, Money);
	}
}
