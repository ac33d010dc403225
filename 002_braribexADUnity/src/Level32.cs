/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level32 : MonoBehaviour
{
    public void OnLevelLoad()
    {
    }
    public void OnLevelStart()
    {
        print("Level32 Started");
    }

    public void OnLevelFailed()
    {
        print("Level32 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level32 Completed");
    }
}
