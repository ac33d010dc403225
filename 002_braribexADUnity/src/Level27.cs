/*
 * Load does nothing; start, failure and completion each print a line naming Level27.
 */
using UnityEngine;

public class Level27 : MonoBehaviour {

		public void OnLevelLoad() {
		}

		public void OnLevelStart() {
			print ("Level27 Started");
		}

		public void OnLevelFailed() {
			print ("Level27 Failed");
		}

		public void OnLevelComplete() {
			print ("Level27 Completed");
		}
}
