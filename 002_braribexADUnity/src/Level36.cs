/*
 * On completion, sets the stored flags FLE_completeMuckLabs3 and AC2 to 1 where they still read 0;
 * the other hooks do nothing.
 */
using UnityEngine;

public class Level36 : MonoBehaviour {
    public void OnLevelLoad() {
    
    }

    public void OnLevelStart() {
        
    }

    public void OnLevelFailed() {
        
    }

    public void OnLevelComplete() {
		// Because the flag is set before tracking, a later completion does not send
		// completeMuckLabs3 again.
		if(PreviewLabs.PlayerPrefs.GetInt("FLE_completeMuckLabs3")==0) {
			PreviewLabs.PlayerPrefs.SetInt("FLE_completeMuckLabs3",1);
			csGameManager.TrackEvent("completeMuckLabs3");
		}
	    
		if(PreviewLabs.PlayerPrefs.GetInt("AC2")==0) {
			PreviewLabs.PlayerPrefs.SetInt("AC2",1);
		}
    }
}
