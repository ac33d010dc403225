/*
 * On completion, sets the stored flag FLE_completeTesting1 to 1 and sends its tracking event only
 * while the flag reads 0; start and failure log to the console.
 */
using UnityEngine;

public class Level48 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level48 Started");
    }

    public void OnLevelFailed()
    {
        print("Level48 Failed");
    }

    public void OnLevelComplete()
    {
		if(PreviewLabs.PlayerPrefs.GetInt("FLE_completeTesting1")==0) {
			PreviewLabs.PlayerPrefs.SetInt("FLE_completeTesting1",1);
			csGameManager.TrackEvent("FLE_completeTesting1");
		}
    }
}
