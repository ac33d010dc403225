/*
 * Prints a line naming Level165 for load, start, failure and completion; no preference is read or
 * written here.
 */
using UnityEngine;
using PreviewLabs;

public class Level165 : MonoBehaviour {
	
	public void OnLevelLoad() {
		print ("Level165 Loaded");
	}
	
	public void OnLevelStart() {
		print ("Level165 Started");
	}
	
	public void OnLevelFailed() {
		print ("Level165 Failed");
	}
	
	public void OnLevelComplete() {
		print ("Level165 Completed");
	}
}
