/*
 * Logs a loaded, started, failed or completed message to the Unity console, one from each of the
 * four level hooks.
 */
using UnityEngine;

public class Level92 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level119 Loaded");
    }


    public void OnLevelStart()
    {
        print("Level119 Started");
    }

    public void OnLevelFailed()
    {
        print("Level119 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level119 Completed");
    }
}
