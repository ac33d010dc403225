/*
 * Level hooks that print a fixed log message when the level loads, starts, fails or completes.
 */
using UnityEngine;

public class Level117 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level116 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level116 Started");
    }

    public void OnLevelFailed()
    {
        print("Level116 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level116 Completed");
    }
}
