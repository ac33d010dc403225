/*
 * Declares the load, start, failed and complete level hooks, each of which does nothing.
 */
using UnityEngine;

public class Level35 : MonoBehaviour
{
    public void OnLevelLoad()
    {
    }

    public void OnLevelStart()
    {

    }

    public void OnLevelFailed()
    {

    }

    public void OnLevelComplete()
    {

    }
}
