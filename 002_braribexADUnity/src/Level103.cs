/*
 * Level hooks that print a fixed log message when the level loads, starts, fails or completes.
 */
using UnityEngine;

public class Level103 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level103 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level103 Started");
    }

    public void OnLevelFailed()
    {
        print("Level103 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level103 Completed");
    }
}
