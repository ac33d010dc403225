/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level59 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level59 Started");
    }

    public void OnLevelFailed()
    {
        print("Level59 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level59 Completed");
    }
}
