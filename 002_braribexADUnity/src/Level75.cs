/*
 * Logs a loaded, started, failed or completed message to the Unity console, one from each of the
 * four level hooks.
 */
using UnityEngine;

public class Level75 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level75 Loaded");
    }


    public void OnLevelStart()
    {
        print("Level75 Started");
    }

    public void OnLevelFailed()
    {
        print("Level75 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level75 Completed");
    }
}
