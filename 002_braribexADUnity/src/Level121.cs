/*
 * Prints a fixed line naming Level121 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level121 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level121 Loaded");
		}

		public void OnLevelStart() {
			print ("Level121 Started");
		}

		public void OnLevelFailed() {
			print ("Level121 Failed");
		}

		public void OnLevelComplete() {
			print ("Level121 Completed");
		}
}
