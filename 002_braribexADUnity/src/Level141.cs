/*
 * Load does nothing; start, failure and completion each print a line naming Level141.
 */
using UnityEngine;

public class Level141 : MonoBehaviour {

		public void OnLevelLoad() {
		}

		public void OnLevelStart() {
			print ("Level141 Started");
		}

		public void OnLevelFailed() {
			print ("Level141 Failed");
		}

		public void OnLevelComplete() {
			print ("Level141 Completed");
		}
}
