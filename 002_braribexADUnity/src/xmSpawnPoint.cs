/*
 * Marks the spawn point in the Scene view with a red sphere of radius 0.4.
 */
using UnityEngine;

public class xmSpawnPoint : MonoBehaviour {
	void OnDrawGizmos(){
		Gizmos.color=Color.red;
		Gizmos.DrawSphere(transform.position,0.4f);
	}

}
