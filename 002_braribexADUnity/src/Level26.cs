/*
 * Load does nothing; start, failure and completion each print a line naming Level26.
 */
using UnityEngine;

public class Level26 : MonoBehaviour {

		public void OnLevelLoad() {
		}

		public void OnLevelStart() {
			print ("Level26 Started");
		}

		public void OnLevelFailed() {
			print ("Level26 Failed");
		}

		public void OnLevelComplete() {
			print ("Level26 Completed");
		}
}
