/*
 * Only completion has an effect: while FLE_completeMuckLabs2 reads 0, it is set to 1 and tracked.
 */
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class Level24 : MonoBehaviour {

	public void OnLevelLoad() {
	}

	public void OnLevelStart() {
	}
	
	public void OnLevelFailed() {
	}
	
	public void OnLevelComplete() {
		// Once the flag is 1, later completions skip both the write and the event.
		if(PlayerPrefs.GetInt("FLE_completeMuckLabs2") == 0)
		{
			PlayerPrefs.SetInt("FLE_completeMuckLabs2", 1);
			csGameManager.TrackEvent("completeMuckLabs2");
		}
	}
}
