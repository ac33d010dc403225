/*
 * Prints a fixed line naming Level127 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level127 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level127 Loaded");
		}

		public void OnLevelStart() {
			print ("Level127 Started");
		}

		public void OnLevelFailed() {
			print ("Level127 Failed");
		}

		public void OnLevelComplete() {
			print ("Level127 Completed");
		}
}
