/*
 * Collects the reports of its child Checkpoint triggers and forwards them to the object tagged
 * MAIN. It keeps the finish line hidden until every ordinary checkpoint has been passed.
 */
using UnityEngine;

public class Checkpoints : MonoBehaviour
{
	int checkpointsCount=0;
	bool allCheckpointsTriggered;
	GameObject finish;
	GameObject main;

	void Start ()
	{
		main = GameObject.FindGameObjectWithTag ("MAIN");

		// Each child is assumed to carry a Checkpoint component.
		foreach (Transform child in transform) {
			if (child.gameObject.GetComponent<Checkpoint> ().checkpointType == CheckpointType.Checkpoint) {
				checkpointsCount++;
			} else if (child.gameObject.GetComponent<Checkpoint> ().checkpointType == CheckpointType.FinishLine) {
				finish = child.gameObject;
				// Disabling the finish also hides its building through Checkpoint.OnDisable.
				finish.SetActive (false);
			}
		}
	}


	void StartLineTriggered ()
	{
		main.SendMessage ("StartTimer");
	}

	void CheckpointTriggered (int index)
	{
		main.SendMessage ("CheckpointTriggered");
		// With 3 checkpoints the count goes 3, 2, 1, 0, and the finish appears after the third
		// one; each checkpoint reports only once.
		checkpointsCount--;
		if (checkpointsCount == 0) {
			allCheckpointsTriggered = true;
			finish.SetActive (true);
		}
	}

	void FinishLineTriggered ()
	{
		main.SendMessage ("FinishLineTriggered");
	}
}
