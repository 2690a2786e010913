// The start: does the host's part for one race. It builds the race level as its scene holds it,
// from the real scripts, sets the fields as the inspector would, and runs frames through the
// engine stand-in in stubs/.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fields hold the scene's objects so that Main and the tests can pass cars over lines and read
/// what the panels and texts show.
/// </summary>
public class RaceScene
{
	public GameObject controls, pause, hud, gameOver, messages, restartBtn, timer, startPoint;
	public GameObject startLine, finish, building;
	public GameObject[] cars, checkpoints;
	public GameContrller game;

	public RaceScene ()
	{
		// Loading first destroys every root object left from an earlier scene that
		// DontDestroyOnLoad did not keep, and restarts Time.timeSinceLevelLoad, so a second
		// RaceScene starts a clean race; PlayerPrefs are left as they are, which is how money
		// carries over.
		Application.LoadLevel ("level1");
		controls = new GameObject ("Controls");
		pause = new GameObject ("PausePanel");
		hud = new GameObject ("HUD");
		gameOver = new GameObject ("GameOverPanel");
		gameOver.SetActive (false);
		restartBtn = new GameObject ("RestartButton");
		// As a child of the game-over panel, the restart button is active in the hierarchy only
		// while that panel is.
		restartBtn.transform.parent = gameOver.transform;
		messages = new GameObject ("Messages");
		messages.AddComponent<Text> ();
		messages.SetActive (false);
		timer = new GameObject ("Timer");
		timer.AddComponent<Text> ();
		startPoint = new GameObject ("StartPoint");
		startPoint.transform.position = new Vector3 (10, 0, 5);
		cars = new GameObject[] { Car ("Car0"), Car ("Car1") };

		GameObject main = new GameObject ("Main");
		main.tag = "MAIN";
		GUIController gui = main.AddComponent<GUIController> ();
		gui.controlGUI = controls;
		gui.pauseGUI = pause;
		gui.hudGUI = hud;
		gui.gameOverGUI = gameOver;
		gui.messages = messages;
		gui.restartBtn = restartBtn;
		// Awake and Start of these scripts run only at the next Engine.Frame, so every field set
		// below is in place before they do.
		game = main.AddComponent<GameContrller> ();
		game.startPoint = startPoint.transform;
		game.money = main.AddComponent<PlayerMoney> ();
		game.timer = timer.AddComponent<Timer> ();
		game.timeToWin = 60;
		game.rewardForCheckpoint = 50;
		game.rewardForWin = 500;
		game.cars = cars;

		GameObject lines = new GameObject ("Checkpoints");
		lines.AddComponent<Checkpoints> ();
		// All lines share the Checkpoints parent, and each index counts within its own type, so
		// the two checkpoints are 0 and 1 while the start and finish are both 0.
		startLine = Line (lines, CheckpointType.StartLine, 0);
		checkpoints = new GameObject[] { Line (lines, CheckpointType.Checkpoint, 0), Line (lines, CheckpointType.Checkpoint, 1) };
		finish = Line (lines, CheckpointType.FinishLine, 0);
		building = new GameObject ("FinishBuilding");
		building.transform.parent = finish.transform;
		finish.GetComponent<Checkpoint> ().building = building;
	}

	static GameObject Car (string name)
	{
		GameObject car = new GameObject (name);
		car.tag = "Car";
		car.AddComponent<Collider> ();
		return car;
	}

	static GameObject Line (GameObject lines, CheckpointType type, int index)
	{
		// Names come out as, for example, "Checkpoint 1" or "FinishLine 0".
		GameObject line = new GameObject (type + " " + index);
		line.transform.parent = lines.transform;
		Checkpoint checkpoint = line.AddComponent<Checkpoint> ();
		checkpoint.checkpointType = type;
		checkpoint.index = index;
		return line;
	}

	/// <summary>
	/// Delivers the car's pass through a line as the physics would.
	/// </summary>
	public void Pass (GameObject line, GameObject car)
	{
		// SendMessage does nothing while the line is inactive in the hierarchy, so passing a
		// finish that is still hidden has no effect; otherwise each script on the line with an
		// OnTriggerEnter gets the car's collider, and a line with none logs an error.
		line.SendMessage ("OnTriggerEnter", car.GetComponent<Collider> ());
	}

	public string Text (GameObject go)
	{
		// Only for objects given a Text component, such as timer and messages; on any other object
		// GetComponent gives null and this throws.
		return go.GetComponent<Text> ().text;
	}
}

static class Program
{
	static void Main ()
	{
		// The choice is read from PlayerPrefs, so it is set before the scene's scripts first run
		// at the first frame.
		PlayerPrefs.SetInt ("SelectedCarIndex", 1);
		RaceScene race = new RaceScene ();
		GameObject car = race.cars [1];
		// The first frame wakes and starts every script, before the start line is passed.
		Engine.Frame ();
		Console.WriteLine (car.name + " races; " + race.Text (race.timer));
		race.Pass (race.startLine, car);
		// Eight seconds are 400 frames of 0.02 s each.
		Engine.Run (8);
		foreach (GameObject checkpoint in race.checkpoints) {
			race.Pass (checkpoint, car);
			Engine.Frame ();
			Console.WriteLine (race.Text (race.timer) + ", checkpoint " + race.Text (race.messages) + ", money " + PlayerPrefs.GetInt ("PlayerMoney"));
			Engine.Run (6);
		}
		for (int i = 0; i < 2; i++) {
			// The key goes down in the next frame; the first press pauses and the second resumes,
			// and while paused timeScale is 0, so those frames add no time.
			Engine.Press (KeyCode.Escape);
			Engine.Run (3);
			Console.WriteLine ("Escape: paused " + race.pause.activeSelf + ", " + race.Text (race.timer));
		}
		// With both checkpoints passed the finish is active, so this pass reaches it; one more
		// second of frames lets the result show.
		race.Pass (race.finish, car);
		Engine.Run (1);
		Console.WriteLine (race.Text (race.messages) + " " + race.Text (race.timer) + ", money " + PlayerPrefs.GetInt ("PlayerMoney") + ", Level0Complete " + PlayerPrefs.GetInt ("Level0Complete"));
	}
}
