/*
 * Each time the object is enabled, this deactivates every active transform in its hierarchy whose
 * name ends in "Vive", including the object itself.
 */
using UnityEngine;

public class ControllerStyle : MonoBehaviour
{
    void OnEnable()
    {
        Transform[] children = GetComponentsInChildren<Transform>();
        foreach (Transform child in children) {
            if (child.name.EndsWith("Vive"))
            {
                child.gameObject.SetActive(false);
            }
            if (child.name.EndsWith("Daydream"))
            {
            }
        }

    }
}
