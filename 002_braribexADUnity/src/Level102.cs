/*
 * Level hooks that print a fixed log message when the level loads, starts, fails or completes.
 */
using UnityEngine;

public class Level102 : MonoBehaviour
{
    public void OnLevelLoad()
    {
        print("Level102 Loaded");
    }

    public void OnLevelStart()
    {
        print("Level102 Started");
    }

    public void OnLevelFailed()
    {
        print("Level102 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level102 Completed");
    }
}
