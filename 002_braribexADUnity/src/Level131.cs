/*
 * Prints a fixed line naming Level131 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level131 : MonoBehaviour {
	
	public void OnLevelLoad() {
		print ("Level131 Loaded");
	}
	
	public void OnLevelStart() {
		print ("Level131 Started");
	}
	
	public void OnLevelFailed() {
		print ("Level131 Failed");
	}
	
	public void OnLevelComplete() {
		print ("Level131 Completed");
	}
}
