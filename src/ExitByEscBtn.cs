/*
 * Loads exitLevel when Escape is pressed, unless the More Games ads window is open.
 */
using UnityEngine;

public class ExitByEscBtn : MonoBehaviour
{
	public string exitLevel = "ads";

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape) && !AdsManager.Instance.isMoreGames) {
			Application.LoadLevel (exitLevel);
		}

	}

}
