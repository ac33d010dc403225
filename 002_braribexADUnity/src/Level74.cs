/*
 * Logs a loaded, started, failed or completed message to the Unity console, one from each of the
 * four level hooks.
 */
using UnityEngine;

public class Level74 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level74 Loaded");
    }


    public void OnLevelStart()
    {
        print("Level74 Started");
    }

    public void OnLevelFailed()
    {
        print("Level74 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level74 Completed");
    }
}
