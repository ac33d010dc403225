/*
 * Spins the object 9 degrees per frame about its local up axis; it stops when timeScale is zero.
 */
using UnityEngine;

public class xmMagicGearRotate : MonoBehaviour
{
    private Transform thisT;
    void Awake()
    {
        thisT = transform;
    }
    void Update()
    {
        thisT.Rotate(Vector3.up, 9f * Time.timeScale);
    }
}
