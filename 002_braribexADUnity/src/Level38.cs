/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level38 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level38 Started");
    }

    public void OnLevelFailed()
    {
        print("Level38 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level38 Completed");
    }
}
