/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level61 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level61 Started");
    }

    public void OnLevelFailed()
    {
        print("Level61 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level61 Completed");
    }
}
