/*
 * Sets up one of three prologue variants at level start: the matching door is enabled, the other
 * two are disabled, and that variant's prefab is spawned. Completing variant 3 marks the tutorial
 * done and tracks it once, and also sets the AC1 flag. Unloading sets PrologueHUD.NeedsIntro.
 */
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class Level124 : MonoBehaviour {

	public PRO_DoorScript ProDoor1;
	public PRO_DoorScript ProDoor2;
	public PRO_DoorScript ProDoor3;
	public GameObject ProPrefab1;
	public GameObject ProPrefab2;
	public GameObject ProPrefab3;

	public void OnLevelLoad() {
	}

	public void OnLevelUnload() {
		PrologueHUD.NeedsIntro = true;
	}

	public void OnLevelStart() {
		switch (csGameManager.CurrentPrologueLevel) {
		case 1:
			InitializePro1();
			break;
		case 2:
			InitializePro2();
			break;
		case 3:
			InitializePro3();
			break;
		// Values other than 1, 2 or 3 leave every door as it was and spawn nothing; only the
		// number is logged.
		default:
			Debug.Log ("Prologue Level: " + csGameManager.CurrentPrologueLevel + " does not exist.");
			break;
		}
	}

	public void OnLevelFailed() {
	}

	public void OnLevelComplete() {
		// Only variant 3 changes preferences; completing variant 1 or 2 records nothing.
		if(csGameManager.CurrentPrologueLevel == 3	) {
			if(PlayerPrefs.GetInt("FLE_completeTutorial") == 0)
			{
				PlayerPrefs.SetInt("FLE_completeTutorial", 1);
				csGameManager.TrackEvent("FLE_completeTutorial");
			}

			// AC1 is set to 1 with no analytics event.
			if(PlayerPrefs.GetInt("AC1") == 0)
			{
				PlayerPrefs.SetInt("AC1", 1);
			}
		}
	}

	/// <summary>
	/// Each initializer writes all three doors, so exactly one is enabled whatever a previous start
	/// left behind.
	/// </summary>
	private void InitializePro1() {
		ProDoor1.IsEnabled = true;
		ProDoor2.IsEnabled = false;
		ProDoor3.IsEnabled = false;
		// The prefab is optional; if it is empty, the doors are still set and nothing spawns.
		if(ProPrefab1 != null){
			Instantiate (ProPrefab1);
		}
	}
	
	private void InitializePro2() {
		ProDoor1.IsEnabled = false;
		ProDoor2.IsEnabled = true;
		ProDoor3.IsEnabled = false;
		if(ProPrefab2 != null){
			Instantiate (ProPrefab2);
		}
	}
	
	private void InitializePro3() {
		ProDoor1.IsEnabled = false;
		ProDoor2.IsEnabled = false;
		ProDoor3.IsEnabled = true;
		if(ProPrefab3 != null){
			Instantiate (ProPrefab3);
		}
	}
}
