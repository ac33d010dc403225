/*
 * Level hooks that print a fixed log message when the level loads, starts, fails or completes.
 */
using UnityEngine;

public class Level104 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level104 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level104 Started");
    }

    public void OnLevelFailed()
    {
        print("Level104 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level104 Completed");
    }
}
