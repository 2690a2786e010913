/*
 * Counts down the race time on a UI Text and tells the object tagged MAIN once, with TimeIsOut,
 * when the time runs out. SetTime sets the limit, StartTimer starts the count, and SaveTime
 * freezes the remaining time for display. In test mode it shows only the time since the level
 * loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
	float timeToWin;
	public bool testMode;
	float timeLeft;
	bool isSaveTime;
	bool startTimer;
	float startTime;
	bool msgSend;
	Transform buttonFinishT;

	void Start ()
	{
	}

	public void SetTime (float time)
	{
		timeToWin = time;
	}

	/// <summary>
	/// With a 60-second limit, a start at 5 s and a current level time of 20 s, the result is 60 -
	/// (20 - 5) = 45. Called before StartTimer, startTime is 0.
	/// </summary>
	public float GetTime ()
	{
		return timeToWin - (Time.timeSinceLevelLoad - startTime);
	}

	/// <summary>
	/// After this call, Update stops recomputing timeLeft, so the display keeps the time at the
	/// finish.
	/// </summary>
	public void SaveTime ()
	{
		isSaveTime = true;
		timeLeft = timeToWin - (Time.timeSinceLevelLoad - startTime);
	}

	public void StartTimer ()
	{
		startTimer = true;
		startTime = Time.timeSinceLevelLoad;
	}

	void Update ()
	{
		if (!testMode) {
			if (startTimer) {
				if (!isSaveTime) {
					timeLeft = timeToWin - (Time.timeSinceLevelLoad - startTime);
				}
				if (timeLeft > 0) {
					gameObject.GetComponent<Text> ().text = "Time: " + timeLeft.ToString ("0.0");
				} else {
					gameObject.GetComponent<Text> ().text = "Time is out ";
					// msgSend makes TimeIsOut go out only once, even though this branch runs every
					// frame after time is out.
					if (!msgSend) {
						GameObject.FindGameObjectWithTag ("MAIN").SendMessage ("TimeIsOut");
						msgSend = true;
					}
				}
			} else {
				// Until the start line is crossed, the full time limit is shown.
				gameObject.GetComponent<Text> ().text = "Time: " + timeToWin.ToString ("0.0");	
			}
		} else {
			gameObject.GetComponent<Text> ().text = "Time: " + Time.timeSinceLevelLoad.ToString ("0.0");	
		}
	}
}
