/*
 * Level hooks that print a fixed log message when the level loads, starts, fails or completes.
 */
using UnityEngine;

public class Level113 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level112 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level112 Started");
    }

    public void OnLevelFailed()
    {
        print("Level112 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level112 Completed");
    }
}
