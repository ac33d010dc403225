/*
 * Prints a fixed line naming Level120 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level120 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level120 Loaded");
		}

		public void OnLevelStart() {
			print ("Level120 Started");
		}

		public void OnLevelFailed() {
			print ("Level120 Failed");
		}

		public void OnLevelComplete() {
			print ("Level120 Completed");
		}
}
