/*
 * Logs a loaded, started, failed or completed message to the Unity console, one from each of the
 * four level hooks.
 */
using UnityEngine;

public class Level80 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level80 Loaded");
    }


    public void OnLevelStart()
    {
        print("Level80 Started");
    }

    public void OnLevelFailed()
    {
        print("Level80 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level80 Completed");
    }
}
