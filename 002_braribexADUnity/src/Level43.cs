/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level43 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level43 Started");
    }

    public void OnLevelFailed()
    {
        print("Level43 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level43 Completed");
    }
}
