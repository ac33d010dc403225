/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level70 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level70 Started");
    }

    public void OnLevelFailed()
    {
        print("Level70 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level70 Completed");
    }
}
