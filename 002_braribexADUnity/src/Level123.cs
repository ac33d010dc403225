/*
 * Prints a fixed line naming Level123 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level123 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level123 Loaded");
		}

		public void OnLevelStart() {
			print ("Level123 Started");
		}

		public void OnLevelFailed() {
			print ("Level123 Failed");
		}

		public void OnLevelComplete() {
			print ("Level123 Completed");
		}
}
