/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level31 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }

    public void OnLevelStart()
    {
        print("Level31 Started");
    }

    public void OnLevelFailed()
    {
        print("Level31 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level31 Completed");
    }
}
