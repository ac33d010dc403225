/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level46 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level46 Started");
    }

    public void OnLevelFailed()
    {
        print("Level46 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level46 Completed");
    }
}
