/*
 * Draws a solid editor gizmo sphere, with radius width, at this object's position.
 */
using UnityEngine;

public class csGizmos : MonoBehaviour
{
    public float width = 2;
    void Start()
    {

    }

    void Update()
    {

    }

    void OnDrawGizmos()
    {
        Gizmos.DrawSphere(transform.position, width);
    }
}
