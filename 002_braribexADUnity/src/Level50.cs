/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level50 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level50 Started");
    }

    public void OnLevelFailed()
    {
        print("Level50 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level50 Completed");
    }
}
