/*
 * Load is empty; start, failure and completion each print a line naming Level3.
 */
using UnityEngine;

public class Level3 : MonoBehaviour {

	public void OnLevelLoad() {
	}

	public void OnLevelStart() {
		print ("Level3 Started");
	}

	public void OnLevelFailed() {
		print ("Level3 Failed");
	}

	public void OnLevelComplete() {
		print ("Level3 Completed");
	}
}
