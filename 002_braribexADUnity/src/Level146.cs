/*
 * Prints a fixed line naming Level146 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level146 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level146 Loaded");
		}

		public void OnLevelStart() {
			print ("Level146 Started");
		}

		public void OnLevelFailed() {
			print ("Level146 Failed");
		}

		public void OnLevelComplete() {
			print ("Level146 Completed");
		}
}
