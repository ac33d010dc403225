/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level34 : MonoBehaviour
{
    public void OnLevelLoad()
    {
    }

    public void OnLevelStart()
    {
        print("Level34 Started");
    }

    public void OnLevelFailed()
    {
        print("Level34 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level34 Completed");
    }
}
