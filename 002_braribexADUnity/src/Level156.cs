/*
 * Load does nothing; start, failure and completion each print a line naming Level156, touching no
 * preferences.
 */
using UnityEngine;
using PreviewLabs;

public class Level156 : MonoBehaviour {

	public void OnLevelLoad() {
	}

	public void OnLevelStart() {
		print ("Level156 Started");
	}

	public void OnLevelFailed() {
		print ("Level156 Failed");
	}

	public void OnLevelComplete() {
		print ("Level156 Completed");
	}
}
