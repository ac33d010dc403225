/*
 * On completion, sets FLE_completeCommand1 to 1 and sends its tracking event only while that
 * stored flag reads 0; the other hooks do nothing.
 */
using UnityEngine;

public class Level84 : MonoBehaviour
{
    public void OnLevelLoad() {
    
    }


    public void OnLevelStart() {
        
    }

    public void OnLevelFailed() {
        
    }

    public void OnLevelComplete() {
        if(PreviewLabs.PlayerPrefs.GetInt("FLE_completeCommand1")==0) {
			PreviewLabs.PlayerPrefs.SetInt("FLE_completeCommand1",1);
			csGameManager.TrackEvent("FLE_completeCommand1");
		}
    }
}
