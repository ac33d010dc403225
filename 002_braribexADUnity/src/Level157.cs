/*
 * Load does nothing; start, failure and completion each print a line naming Level157.
 */
using UnityEngine;

public class Level157 : MonoBehaviour {
		
		public void OnLevelLoad() {
		}
		
		public void OnLevelStart() {
			print ("Level157 Started");
		}
		
		public void OnLevelFailed() {
			print ("Level157 Failed");
		}
		
		public void OnLevelComplete() {
			print ("Level157 Completed");
		}
}
