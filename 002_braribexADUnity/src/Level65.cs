/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level65 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level65 Started");
    }

    public void OnLevelFailed()
    {
        print("Level65 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level65 Completed");
    }
}
