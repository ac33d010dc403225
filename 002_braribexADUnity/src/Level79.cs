/*
 * Logs a loaded, started, failed or completed message to the Unity console, one from each of the
 * four level hooks.
 */
using UnityEngine;

public class Level79 : MonoBehaviour 
{
    public void OnLevelLoad()
    {
        print("Level79 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level79 Started");
    }

    public void OnLevelFailed()
    {
        print("Level79 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level79 Completed");
    }
}
