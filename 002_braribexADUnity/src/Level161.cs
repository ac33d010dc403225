/*
 * Prints a fixed line naming Level161 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level161 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level161 Loaded");
		}

		public void OnLevelStart() {
			print ("Level161 Started");
		}

		public void OnLevelFailed() {
			print ("Level161 Failed");
		}

		public void OnLevelComplete() {
			print ("Level161 Completed");
		}
}
