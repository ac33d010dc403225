/*
 * Prints a fixed line naming Level140 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level140 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level140 Loaded");
		}

		public void OnLevelStart() {
			print ("Level140 Started");
		}

		public void OnLevelFailed() {
			print ("Level140 Failed");
		}

		public void OnLevelComplete() {
			print ("Level140 Completed");
		}
}
