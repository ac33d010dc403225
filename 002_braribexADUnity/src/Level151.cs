/*
 * Load does nothing; start, failure and completion each print a line naming Level151.
 */
using UnityEngine;

public class Level151 : MonoBehaviour {

		public void OnLevelLoad() {
		}

		public void OnLevelStart() {
			print ("Level151 Started");
		}

		public void OnLevelFailed() {
			print ("Level151 Failed");
		}

		public void OnLevelComplete() {
			print ("Level151 Completed");
		}
}
