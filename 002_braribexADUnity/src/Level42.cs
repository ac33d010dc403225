/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level42 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level42 Started");
    }

    public void OnLevelFailed()
    {
        print("Level42 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level42 Completed");
    }
}
