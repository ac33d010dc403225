/*
 * Level hooks that print a fixed log message when the level loads, starts, fails or completes.
 */
using UnityEngine;

public class Level112 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level117 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level117 Started");
    }

    public void OnLevelFailed()
    {
        print("Level117 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level117 Completed");
    }
}
