/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level6 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level6 Started");
    }

    public void OnLevelFailed()
    {
        print("Level6 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level6 Completed");
    }
}
