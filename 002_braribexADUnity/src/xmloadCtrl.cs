/*
 * Holds a static nextLevel string that any code can read or set.
 */
using UnityEngine;

public class xmloadCtrl : MonoBehaviour
{
    public static string nextLevel;

    void Awake()
    {
    }
}
