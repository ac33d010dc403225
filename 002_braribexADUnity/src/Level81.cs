/*
 * Logs a loaded, started, failed or completed message to the Unity console, one from each of the
 * four level hooks.
 */
using UnityEngine;

public class Level81 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level81 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level81 Started");
    }

    public void OnLevelFailed()
    {
        print("Level81 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level81 Completed");
    }
}
