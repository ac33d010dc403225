/*
 * Logs a loaded, started, failed or completed message to the Unity console, one from each of the
 * four level hooks.
 */
using UnityEngine;

public class Level76 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level76 Loaded");
    }


    public void OnLevelStart()
    {
        print("Level76 Started");
    }

    public void OnLevelFailed()
    {
        print("Level76 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level76 Completed");
    }
}
