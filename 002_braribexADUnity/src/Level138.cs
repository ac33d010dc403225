/*
 * Prints generic level lines with no level name when the level loads, starts, fails and completes.
 */
using UnityEngine;

public class Level138 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level Loaded");
		}

		public void OnLevelStart() {
			print ("Level Started");
		}

		public void OnLevelFailed() {
			print ("Level Failed");
		}

		public void OnLevelComplete() {
			print ("Level Completed");
		}
}
