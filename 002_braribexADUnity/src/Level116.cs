/*
 * Level hooks that print a fixed log message when the level loads, starts, fails or completes.
 */
using UnityEngine;

public class Level116 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level115 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level115 Started");
    }

    public void OnLevelFailed()
    {
        print("Level115 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level115 Completed");
    }
}
