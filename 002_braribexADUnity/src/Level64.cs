/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level64 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level64 Started");
    }

    public void OnLevelFailed()
    {
        print("Level64 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level64 Completed");
    }
}
