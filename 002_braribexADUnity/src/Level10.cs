/*
 * Level hooks that log on start, failure and completion; the load hook does nothing.
 */
using UnityEngine;

public class Level10 : MonoBehaviour
{
    public void OnLevelLoad()
    {
    }

    public void OnLevelStart()
    {
        print("Level10 Started");
    }

    public void OnLevelFailed()
    {
        print("Level10 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level10 Completed");
    }
}
