/*
 * Logs a loaded, started, failed or completed message to the Unity console, one from each of the
 * four level hooks.
 */
using UnityEngine;

public class Level85 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level85 Loaded");
    }


    public void OnLevelStart()
    {
        print("Level85 Started");
    }

    public void OnLevelFailed()
    {
        print("Level85 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level85 Completed");
    }
}
