/*
 * Load does nothing; start, failure and completion each print a line naming Level16.
 */
using UnityEngine;

public class Level16 : MonoBehaviour {

		public void OnLevelLoad() {
		}

		public void OnLevelStart() {
			print ("Level16 Started");
		}

		public void OnLevelFailed() {
			print ("Level16 Failed");
		}

		public void OnLevelComplete() {
			print ("Level16 Completed");
		}
}
