/*
 * Sets csGameManager.SleepDistance to 6000 when the level starts; failure and completion log to
 * the Unity console, and loading does nothing.
 */
using UnityEngine;

public class Level67 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        csGameManager.SleepDistance=6000;
    }

    public void OnLevelFailed()
    {
        print("Level67 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level67 Completed");
    }
}
