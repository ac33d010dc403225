/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level8 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level8 Started");
    }

    public void OnLevelFailed()
    {
        print("Level8 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level8 Completed");
    }
}
