/*
 * Level hooks that print a fixed log message when the level loads, starts, fails or completes.
 */
using UnityEngine;

public class Level100 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level100 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level100 Started");
    }

    public void OnLevelFailed()
    {
        print("Level100 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level100 Completed");
    }
}
