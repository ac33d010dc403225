/*
 * Load does nothing; start, failure and completion each print a line naming Level20.
 */
using UnityEngine;

public class Level20 : MonoBehaviour {

		public void OnLevelLoad() {
		}

		public void OnLevelStart() {
			print ("Level20 Started");
		}

		public void OnLevelFailed() {
			print ("Level20 Failed");
		}

		public void OnLevelComplete() {
			print ("Level20 Completed");
		}
}
