/*
 * Load does nothing; start, failure and completion each print a line naming Level150, touching no
 * preferences.
 */
using UnityEngine;
using PreviewLabs;

public class Level150 : MonoBehaviour {

	public void OnLevelLoad() {
	}
	
	public void OnLevelStart() {
		print ("Level150 Started");
	}
	
	public void OnLevelFailed() {
		print ("Level150 Failed");
	}
	
	public void OnLevelComplete() {
		print ("Level150 Completed");
	}
}
