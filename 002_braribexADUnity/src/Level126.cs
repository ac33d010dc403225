/*
 * Prints a fixed line naming Level126 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level126 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level126 Loaded");
		}

		public void OnLevelStart() {
			print ("Level126 Started");
		}

		public void OnLevelFailed() {
			print ("Level126 Failed");
		}

		public void OnLevelComplete() {
			print ("Level126 Completed");
		}
}
