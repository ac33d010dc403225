/*
 * Prints lines naming Level136, the class declared here, when the level loads, starts, fails and
 * completes.
 */
using UnityEngine;

public class Level136 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level136 Loaded");
		}

		public void OnLevelStart() {
			print ("Level136 Started");
		}

		public void OnLevelFailed() {
			print ("Level136 Failed");
		}

		public void OnLevelComplete() {
			print ("Level136 Completed");
		}
}
