/*
 * Load does nothing; start, failure and completion each print a line naming Level154, touching no
 * preferences.
 */
using UnityEngine;
using PreviewLabs;

public class Level154 : MonoBehaviour {
	
	public void OnLevelLoad() {
	}
	
	public void OnLevelStart() {
		print ("Level154 Started");
	}
	
	public void OnLevelFailed() {
		print ("Level154 Failed");
	}
	
	public void OnLevelComplete() {
		print ("Level154 Completed");
	}
}
