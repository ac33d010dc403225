/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level45 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level45 Started");
    }

    public void OnLevelFailed()
    {
        print("Level45 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level45 Completed");
    }
}
