/*
 * Logs a loaded, started, failed or completed message to the Unity console, one from each of the
 * four level hooks.
 */
using UnityEngine;

public class Level78 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level78 Loaded");
    }


    public void OnLevelStart()
    {
        print("Level78 Started");
    }

    public void OnLevelFailed()
    {
        print("Level78 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level78 Completed");
    }
}
