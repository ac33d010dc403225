/*
 * Prints a fixed line naming Level155 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level155 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level155 Loaded");
		}

		public void OnLevelStart() {
			print ("Level155 Started");
		}

		public void OnLevelFailed() {
			print ("Level155 Failed");
		}

		public void OnLevelComplete() {
			print ("Level155 Completed");
		}
}
