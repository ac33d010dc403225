/*
 * Level hooks that print a fixed log message on load, start and failure; completion does nothing.
 */
using UnityEngine;

public class Level108 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level120 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level120 Started");
    }

    public void OnLevelFailed()
    {
        print("Level120 Failed");
    }

    public void OnLevelComplete()
    {
    }
}
