/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level52 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level52 Started");
    }

    public void OnLevelFailed()
    {
        print("Level52 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level52 Completed");
    }
}
