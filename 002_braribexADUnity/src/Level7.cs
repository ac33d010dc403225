/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level7 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level7 Started");
    }

    public void OnLevelFailed()
    {
        print("Level7 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level7 Completed");
    }
}
