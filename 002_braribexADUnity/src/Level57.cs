/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level57 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level57 Started");
    }

    public void OnLevelFailed()
    {
        print("Level57 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level57 Completed");
    }
}
