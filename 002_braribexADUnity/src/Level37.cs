/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level37 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }
    public void OnLevelStart()
    {
        print("Level37 Started");
    }

    public void OnLevelFailed()
    {
        print("Level37 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level37 Completed");
    }
}
