/*
 * Load does nothing; start, failure and completion each print a line naming Level142.
 */
using UnityEngine;

public class Level142 : MonoBehaviour {

		public void OnLevelLoad() {
		}

		public void OnLevelStart() {
			print ("Level142 Started");
		}

		public void OnLevelFailed() {
			print ("Level142 Failed");
		}

		public void OnLevelComplete() {
			print ("Level142 Completed");
		}
}
