/*
 * Load does nothing; start, failure and completion each print a line naming Level14.
 */
using UnityEngine;

public class Level14 : MonoBehaviour {

		public void OnLevelLoad() {
		}

		public void OnLevelStart() {
			print ("Level14 Started");
		}

		public void OnLevelFailed() {
			print ("Level14 Failed");
		}

		public void OnLevelComplete() {
			print ("Level14 Completed");
		}
}
