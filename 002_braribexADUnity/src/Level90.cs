/*
 * Logs a loaded, started, failed or completed message to the Unity console, one from each of the
 * four level hooks.
 */
using UnityEngine;

public class Level90 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level90 Loaded");
    }


    public void OnLevelStart()
    {
        print("Level90 Started");
    }

    public void OnLevelFailed()
    {
        print("Level90 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level90 Completed");
    }
}
