/*
 * On load, spawns one prologue prefab chosen by csGameManager.CurrentPrologueLevel from twelve
 * slots assigned on the component, and logs the number when the chosen slot is empty; start,
 * failure and completion only print a line.
 */
using UnityEngine;

public class Level122 : MonoBehaviour {
	
		/// <summary>
		/// Slots PRO1 to PRO12 match prologue levels 1 to 12, and any of them may be left empty.
		/// </summary>
		public GameObject PRO1;
		public GameObject PRO2;
		public GameObject PRO3;
		public GameObject PRO4;
		public GameObject PRO5;
		public GameObject PRO6;
		public GameObject PRO7;
		public GameObject PRO8;
		public GameObject PRO9;
		public GameObject PRO10;
		public GameObject PRO11;
		public GameObject PRO12;

		public void OnLevelLoad() {
			GameObject currentPrologue;

			switch (csGameManager.CurrentPrologueLevel) {
			case 1:
				currentPrologue = (GameObject)PRO1;
				break;
			case 2:
				currentPrologue = (GameObject)PRO2;
				break;
			case 3:
				currentPrologue = (GameObject)PRO3;
				break;
			case 4:
				currentPrologue = (GameObject)PRO4;
				break;
			case 5:
				currentPrologue = (GameObject)PRO5;
				break;
			case 6:
				currentPrologue = (GameObject)PRO6;
				break;
			case 7:
				currentPrologue = (GameObject)PRO7;
				break;
			case 8:
				currentPrologue = (GameObject)PRO8;
				break;
			case 9:
				currentPrologue = (GameObject)PRO9;
				break;
			case 10:
				currentPrologue = (GameObject)PRO10;
				break;
			case 11:
				currentPrologue = (GameObject)PRO11;
				break;
			case 12:
				currentPrologue = (GameObject)PRO12;
				break;
			// Any value outside 1 to 12, such as 0 or 13, falls back to PRO1.
			default:
				currentPrologue = (GameObject)PRO1;
				break;
			}

			// Instantiate runs only for an assigned slot; with level 5 and PRO5 empty, nothing
			// spawns and the log names 5.
			if(currentPrologue != null){
				Instantiate (currentPrologue);
			}
			else {
				Debug.Log ("Desired Prologue Level (" + csGameManager.CurrentPrologueLevel + ") doesn't exist.");
			}
		}
		
		public void OnLevelStart() {
			print ("Prologue Started");
		}
		
		public void OnLevelFailed() {
			print ("Prologue Failed");
		}
		
		public void OnLevelComplete() {
			print ("Prologue Level Completed");
		}
}
