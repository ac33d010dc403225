/*
 * Prints a line naming Level164 for load, start, failure and completion; no preference is read or
 * written here.
 */
using UnityEngine;
using PreviewLabs;

public class Level164 : MonoBehaviour {
	
	public void OnLevelLoad() {
		print ("Level164 Loaded");
	}
	
	public void OnLevelStart() {
		print ("Level164 Started");
	}
	
	public void OnLevelFailed() {
		print ("Level164 Failed");
	}
	
	public void OnLevelComplete() {
		print ("Level164 Completed");
	}
}
