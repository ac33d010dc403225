/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level47 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level47 Started");
    }

    public void OnLevelFailed()
    {
        print("Level47 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level47 Completed");
    }
}
