/*
 * Logs a loaded, started, failed or completed message to the Unity console, one from each of the
 * four level hooks.
 */
using UnityEngine;

public class Level73 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level73 Loaded");
    }


    public void OnLevelStart()
    {
        print("Level73 Started");
    }

    public void OnLevelFailed()
    {
        print("Level73 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level73 Completed");
    }
}
