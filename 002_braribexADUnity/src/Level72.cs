/*
 * On completion, sets FLE_completeTesting3 to 1 and sends its tracking event only while that
 * stored flag reads 0, then sets AC3 to 1 if it reads 0; start and failure log to the console.
 */
using UnityEngine;

public class Level72 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level72 Started");
    }

    public void OnLevelFailed()
    {
        print("Level72 Failed");
    }

    public void OnLevelComplete()
    {
        if(PreviewLabs.PlayerPrefs.GetInt("FLE_completeTesting3")==0) {
			PreviewLabs.PlayerPrefs.SetInt("FLE_completeTesting3",1);
			csGameManager.TrackEvent("FLE_completeTesting3");
		}
	    
        if(PreviewLabs.PlayerPrefs.GetInt("AC3")==0) {
			PreviewLabs.PlayerPrefs.SetInt("AC3",1);
		}
    }
}
