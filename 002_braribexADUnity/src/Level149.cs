/*
 * Prints a line naming Level149 for load, start, failure and completion; no preference is read or
 * written here.
 */
using UnityEngine;
using PreviewLabs;

public class Level149 : MonoBehaviour {

	public void OnLevelLoad() {
		print ("Level149 Loaded");
	}
	
	public void OnLevelStart() {
		print ("Level149 Started");
	}
	
	public void OnLevelFailed() {
		print ("Level149 Failed");
	}
	
	public void OnLevelComplete() {
		print ("Level149 Completed");
	}
}
