/*
 * Load is empty; start, failure and completion each print a line naming Level160.
 */
using UnityEngine;

public class Level160 : MonoBehaviour {
	
	public void OnLevelLoad() {
	}
	
	public void OnLevelStart() {
		print ("Level160 Started");
	}
	
	public void OnLevelFailed() {
		print ("Level160 Failed");
	}
	
	public void OnLevelComplete() {
		print ("Level160 Completed");
	}
}
