/*
 * Load does nothing; start, failure and completion each print a line naming Level153.
 */
using UnityEngine;

public class Level153 : MonoBehaviour {
		
		public void OnLevelLoad() {
		}
		
		public void OnLevelStart() {
			print ("Level153 Started");
		}
		
		public void OnLevelFailed() {
			print ("Level153 Failed");
		}
		
		public void OnLevelComplete() {
			print ("Level153 Completed");
		}
}
