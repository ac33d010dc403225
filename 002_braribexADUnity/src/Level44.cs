/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level44 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level44 Started");
    }

    public void OnLevelFailed()
    {
        print("Level44 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level44 Completed");
    }
}
