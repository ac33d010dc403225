/*
 * Prints a fixed line naming Level166 when the level loads, starts, fails and completes, with no
 * other effect.
 */
using UnityEngine;

public class Level166 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level166 Loaded");
		}

		public void OnLevelStart() {
			print ("Level166 Started");
		}

		public void OnLevelFailed() {
			print ("Level166 Failed");
		}

		public void OnLevelComplete() {
			print ("Level166 Completed");
		}
}
