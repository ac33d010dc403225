/*
 * Logs a loaded, started, failed or completed message to the Unity console, one from each of the
 * four level hooks.
 */
using UnityEngine;

public class Level88 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level88 Loaded");
    }


    public void OnLevelStart()
    {
        print("Level88 Started");
    }

    public void OnLevelFailed()
    {
        print("Level88 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level88 Completed");
    }
}
