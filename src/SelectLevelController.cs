/*
 * Lets the player pick a level. The chosen button slides to the local origin at a fixed speed, and
 * the level loads when it arrives. The second level's button stays locked until PlayerPrefs
 * records the first level as complete.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelController : MonoBehaviour
{

	public float speed = 100;
	public GameObject[] buttons;
	public string[] levelNames;
	public GameObject loadingLbl;
	public GameObject selectLevelLbl;
	public GameObject Lock;

	Vector3 start;
	/// <summary>
	/// The local origin is where the chosen button slides to.
	/// </summary>
	Vector3 end = Vector3.zero;
	bool isMoving;
	float startTime;
	float journeyLength;	
	string levelName;
	GameObject activeButton;
	bool level2Locked;

	void Start ()
	{		 
		int l1Complete = 0;
		if (PlayerPrefs.HasKey ("Level0Complete")) {
			l1Complete = PlayerPrefs.GetInt ("Level0Complete");
		}

		// A missing key counts as 0, so the second level stays locked; only a stored 1 unlocks it.
		if (l1Complete == 0) {
			level2Locked = true;
		} else if (l1Complete == 1) {
			level2Locked = false;
		}

		Lock.SetActive (level2Locked);
		buttons [1].GetComponent<Button> ().interactable = !level2Locked;
	}

	public void OnLevelBtn (int _indexLevel)
	{
		// The index is checked only against the number of buttons; levelNames must have an entry
		// at the same index.
		if (_indexLevel < buttons.Length) {
			levelName = levelNames [_indexLevel];

			// Every other button, and the lock icon, is hidden so only the chosen button moves.
			foreach (GameObject btn in buttons) {
				btn.SetActive (false);
			}
			Lock.SetActive (false);
			activeButton = buttons [_indexLevel];
			activeButton.SetActive (true);
			start = activeButton.transform.localPosition;
			startTime = Time.time;
			journeyLength = Vector3.Distance (start, end);
			isMoving = true;
		} else {
			Debug.LogError ("Index for level not correct");
		}
	}

	void Update ()
	{
		if (isMoving) {
			// The button moves at speed units per second; a start 200 units from the origin at
			// speed 100 takes 2 seconds.
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			// Lerp clamps the fraction at 1, so the button ends exactly at the origin and the
			// equality check below succeeds.
			activeButton.transform.localPosition = Vector3.Lerp (start, end, fracJourney);
			if (activeButton.transform.localPosition == end) {
				isMoving = false;
				loadingLbl.SetActive (true);
				selectLevelLbl.SetActive (false);
				Application.LoadLevel (levelName);
			}
		}
	}
}
