/*
 * Every level hook here is empty, so these events have no effect.
 */
using UnityEngine;

public class Level25 : MonoBehaviour {

		public void OnLevelLoad() {
		}

		public void OnLevelStart() {
		}

		public void OnLevelFailed() {
		}

		public void OnLevelComplete() {
		}
}
