/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level62 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level62 Started");
    }

    public void OnLevelFailed()
    {
        print("Level62 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level62 Completed");
    }
}
