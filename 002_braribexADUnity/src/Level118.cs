/*
 * Level hooks that print a fixed log message when the level loads, starts, fails or completes.
 */
using UnityEngine;

public class Level118 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level118 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level118 Started");
    }

    public void OnLevelFailed()
    {
        print("Level118 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level118 Completed");
    }
}
