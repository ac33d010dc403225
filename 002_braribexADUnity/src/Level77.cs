/*
 * Logs a loaded, started, failed or completed message to the Unity console, one from each of the
 * four level hooks.
 */
using UnityEngine;

public class Level77 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level77 Loaded");
    }


    public void OnLevelStart()
    {
        print("Level77 Started");
    }

    public void OnLevelFailed()
    {
        print("Level77 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level77 Completed");
    }
}
