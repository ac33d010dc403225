/*
 * Prints a fixed line naming Level152 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level152 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level152 Loaded");
		}

		public void OnLevelStart() {
			print ("Level152 Started");
		}

		public void OnLevelFailed() {
			print ("Level152 Failed");
		}

		public void OnLevelComplete() {
			print ("Level152 Completed");
		}
}
