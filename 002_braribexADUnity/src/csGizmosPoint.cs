/*
 * Marks the object in the editor with a radius-1 gizmo sphere.
 */
using UnityEngine;

public class csGizmosPoint : MonoBehaviour {

	void OnDrawGizmos()
	{
		Gizmos.DrawSphere(transform.position,1f);
	}
}
