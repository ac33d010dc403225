/*
 * Deactivates its object and children three seconds after each enable, restarting the timer if a
 * deactivation was already pending.
 */
using UnityEngine;

public class xmWillDisabledObj : MonoBehaviour
{
    private float m_currentTime = 0f;

    private void OnEnable()
    {
        if (IsInvoking("DisabledObj"))
        {
            CancelInvoke("DisabledObj");
        }
        Invoke("DisabledObj", 3);
    }

    private void DisabledObj()
    {
        gameObject._SetActiveRecursively(false);
    }
}
