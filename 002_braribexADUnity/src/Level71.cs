/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level71 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level71 Started");
    }

    public void OnLevelFailed()
    {
        print("Level71 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level71 Completed");
    }
}
