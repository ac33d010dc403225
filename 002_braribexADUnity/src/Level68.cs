/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level68 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level68 Started");
    }

    public void OnLevelFailed()
    {
        print("Level68 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level68 Completed");
    }
}
