/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level5 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level5 Started");
    }

    public void OnLevelFailed()
    {
        print("Level5 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level5 Completed");
    }
}
