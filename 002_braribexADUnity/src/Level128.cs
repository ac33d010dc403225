/*
 * Prints a fixed line naming Level128 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level128 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level128 Loaded");
		}

		public void OnLevelStart() {
			print ("Level128 Started");
		}

		public void OnLevelFailed() {
			print ("Level128 Failed");
		}

		public void OnLevelComplete() {
			print ("Level128 Completed");
		}
}
