/*
 * Empty load, start, failure and completion hooks; these events do nothing here.
 */
using UnityEngine;

public class Level114 : MonoBehaviour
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
