/*
 * Draws the attached MeshFilter's mesh as a wireframe gizmo in the chosen color, using this
 * object's position, rotation and scale.
 */
using UnityEngine;

public class csGizmosBox : MonoBehaviour {
    public Color color = Color.red;
    void OnDrawGizmos()
    {
        Gizmos.color = color;
        Gizmos.DrawWireMesh(GetComponent<MeshFilter>().sharedMesh, transform.position, transform.rotation, transform.localScale);
    }
}
