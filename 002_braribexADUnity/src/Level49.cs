/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level49 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level49 Started");
    }

    public void OnLevelFailed()
    {
        print("Level49 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level49 Completed");
    }
}
