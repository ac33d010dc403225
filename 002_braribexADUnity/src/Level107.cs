/*
 * Level hooks that print a fixed log message when the level loads, starts, fails or completes.
 */
using UnityEngine;

public class Level107 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level108 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level108 Started");
    }

    public void OnLevelFailed()
    {
        print("Level108 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level108 Completed");
    }
}
