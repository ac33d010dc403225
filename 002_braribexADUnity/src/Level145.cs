/*
 * Load does nothing; start, failure and completion each print a line naming Level145.
 */
using UnityEngine;

public class Level145 : MonoBehaviour {

		public void OnLevelLoad() {
		}

		public void OnLevelStart() {
			print ("Level145 Started");
		}

		public void OnLevelFailed() {
			print ("Level145 Failed");
		}

		public void OnLevelComplete() {
			print ("Level145 Completed");
		}
}
