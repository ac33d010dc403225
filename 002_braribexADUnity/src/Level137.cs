/*
 * Prints lines naming Level137, the class declared here, when the level loads, starts, fails and
 * completes.
 */
using UnityEngine;

public class Level137 : MonoBehaviour {

		public void OnLevelLoad() {
			print ("Level137 Loaded");
		}

		public void OnLevelStart() {
			print ("Level137 Started");
		}

		public void OnLevelFailed() {
			print ("Level137 Failed");
		}

		public void OnLevelComplete() {
			print ("Level137 Completed");
		}
}
