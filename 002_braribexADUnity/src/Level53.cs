/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level53 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level53 Started");
    }

    public void OnLevelFailed()
    {
        print("Level53 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level53 Completed");
    }
}
