/*
 * Logs a loaded, started, failed or completed message to the Unity console, one from each of the
 * four level hooks.
 */
using UnityEngine;

public class Level89 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level89 Loaded");
    }


    public void OnLevelStart()
    {
        print("Level89 Started");
    }

    public void OnLevelFailed()
    {
        print("Level89 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level89 Completed");
    }
}
