/*
 * Load does nothing; start, failure and completion each print a line naming Level163.
 */
using UnityEngine;

public class Level163 : MonoBehaviour {
		
		public void OnLevelLoad() {
		}
		
		public void OnLevelStart() {
			print ("Level163 Started");
		}
		
		public void OnLevelFailed() {
			print ("Level163 Failed");
		}
		
		public void OnLevelComplete() {
			print ("Level163 Completed");
		}
}
