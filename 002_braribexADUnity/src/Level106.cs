/*
 * Level hooks that print a fixed log message when the level loads, starts, fails or completes.
 */
using UnityEngine;

public class Level106 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level107 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level107 Started");
    }

    public void OnLevelFailed()
    {
        print("Level107 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level107 Completed");
    }
}
