/*
 * Level hooks for a maze level: failure and completion first notify the MazeController on the same
 * GameObject, then log; load does nothing.
 */
using UnityEngine;

public class Level11 : MonoBehaviour
{
    public string levelName;

    public void OnLevelLoad()
    {
    }

    public void OnLevelStart()
    {
        print("Level11 Started");
    }

    public void OnLevelFailed()
    {
        base.GetComponent<MazeController>().GameFailed();
        print("Level11 Failed");
    }

    public void OnLevelComplete()
    {
        base.GetComponent<MazeController>().GameCompleted();
        print("Level11 Completed");
    }
}
