/*
 * Stores the first awakened instance statically, so other code can reach its target-selection
 * effect object.
 */
using UnityEngine;

public class xmCommonResource : MonoBehaviour
{
    public static xmCommonResource Instance;
    public GameObject SelectTargetEffect;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
}
