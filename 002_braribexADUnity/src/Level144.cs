/*
 * Prints a fixed line naming Level144 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level144 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level144 Loaded");
		}

		public void OnLevelStart() {
			print ("Level144 Started");
		}

		public void OnLevelFailed() {
			print ("Level144 Failed");
		}

		public void OnLevelComplete() {
			print ("Level144 Completed");
		}
}
