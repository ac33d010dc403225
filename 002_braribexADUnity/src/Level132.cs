/*
 * Prints a fixed line naming Level132 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level132 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level132 Loaded");
		}

		public void OnLevelStart() {
			print ("Level132 Started");
		}

		public void OnLevelFailed() {
			print ("Level132 Failed");
		}

		public void OnLevelComplete() {
			print ("Level132 Completed");
		}
}
