/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level4 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level4 Started");
    }

    public void OnLevelFailed()
    {
        print("Level4 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level4 Completed");
    }
}
