/*
 * Prints a fixed line naming Level147 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level147 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level147 Loaded");
		}

		public void OnLevelStart() {
			print ("Level147 Started");
		}

		public void OnLevelFailed() {
			print ("Level147 Failed");
		}

		public void OnLevelComplete() {
			print ("Level147 Completed");
		}
}
