/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level9 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level9 Started");
    }

    public void OnLevelFailed()
    {
        print("Level9 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level9 Completed");
    }
}
