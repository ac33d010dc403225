/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level69 : MonoBehaviour
{
    public void OnLevelLoad()
    {

    }


    public void OnLevelStart()
    {
        print("Level69 Started");
    }

    public void OnLevelFailed()
    {
        print("Level69 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level69 Completed");
    }
}
