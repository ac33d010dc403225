/*
 * Level hooks that print a fixed log message when the level loads, starts, fails or completes.
 */
using UnityEngine;

public class Level110 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level110 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level110 Started");
    }

    public void OnLevelFailed()
    {
        print("Level110 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level110 Completed");
    }
}
