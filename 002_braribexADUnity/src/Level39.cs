/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level39 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level39 Started");
    }

    public void OnLevelFailed()
    {
        print("Level39 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level39 Completed");
    }
}
