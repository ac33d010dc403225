/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level66 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level66 Started");
    }

    public void OnLevelFailed()
    {
        print("Level66 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level66 Completed");
    }
}
