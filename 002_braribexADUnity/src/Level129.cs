/*
 * Prints a fixed line naming Level129 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level129 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level129 Loaded");
		}

		public void OnLevelStart() {
			print ("Level129 Started");
		}

		public void OnLevelFailed() {
			print ("Level129 Failed");
		}

		public void OnLevelComplete() {
			print ("Level129 Completed");
		}
}
