/*
 * Prints a fixed line naming Level130 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level130 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level130 Loaded");
		}

		public void OnLevelStart() {
			print ("Level130 Started");
		}

		public void OnLevelFailed() {
			print ("Level130 Failed");
		}

		public void OnLevelComplete() {
			print ("Level130 Completed");
		}
}
