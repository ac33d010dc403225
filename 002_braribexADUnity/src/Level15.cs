/*
 * Prints a fixed line naming Level15 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level15 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level15 Loaded");
		}

		public void OnLevelStart() {
			print ("Level15 Started");
		}

		public void OnLevelFailed() {
			print ("Level15 Failed");
		}

		public void OnLevelComplete() {
			print ("Level15 Completed");
		}
}
