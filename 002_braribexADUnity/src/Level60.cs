/*
 * On completion, sets the stored flag FLE_completeTesting2 to 1 and sends its tracking event only
 * while the flag reads 0; start and failure log to the console.
 */
using UnityEngine;

public class Level60 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level60 Started");
    }

    public void OnLevelFailed()
    {
        print("Level60 Failed");
    }

    public void OnLevelComplete()
    {
		if(PreviewLabs.PlayerPrefs.GetInt("FLE_completeTesting2")==0) {
			PreviewLabs.PlayerPrefs.SetInt("FLE_completeTesting2",1);
			csGameManager.TrackEvent("FLE_completeTesting2");
		}
    }
}
