/*
 * Load does nothing; start, failure and completion each print a line naming Level159.
 */
using UnityEngine;

public class Level159 : MonoBehaviour {
		
		public void OnLevelLoad() {
		}
		
		public void OnLevelStart() {
			print ("Level159 Started");
		}
		
		public void OnLevelFailed() {
			print ("Level159 Failed");
		}
		
		public void OnLevelComplete() {
			print ("Level159 Completed");
		}
}
