/*
 * Level hooks that print a fixed log message when the level loads, starts, fails or completes.
 */
using UnityEngine;

public class Level119 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level119 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level119 Started");
    }

    public void OnLevelFailed()
    {
        print("Level119 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level119 Completed");
    }
}
