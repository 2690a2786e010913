/*
 * One trigger on the track that reports the first car to enter it to its parent object by message,
 * then stays spent. The optional building is shown while the trigger is enabled and hidden once it
 * fires or the trigger is disabled.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{

	public CheckpointType checkpointType;
	public int index;
	public GameObject building;

	private bool isTriggered;


	void OnEnable ()
	{
		if (building) {
			building.SetActive (true);
		}
	}

	void OnDisable ()
	{
		if (building) {
			building.SetActive (false);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		// isTriggered makes each trigger report only once, however many times a car passes
		// through.
		if (other.gameObject.tag == "Car" && isTriggered == false) {
			switch (checkpointType) {
			case CheckpointType.StartLine:
				transform.parent.SendMessage ("StartLineTriggered");
				break;
			case CheckpointType.Checkpoint:
				transform.parent.SendMessage ("CheckpointTriggered", index);
				break;
			case CheckpointType.FinishLine:
				transform.parent.SendMessage ("FinishLineTriggered");
				break;
			}
			if (building) {
				building.SetActive (false);
			}
			isTriggered = true;
		}
	}
}
