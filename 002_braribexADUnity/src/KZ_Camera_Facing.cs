/*
 * Each frame, points the object's forward axis at the main camera root, with world up kept
 * upright, and does nothing while that root transform is null.
 */
using UnityEngine;

[AddComponentMenu("Particles/Camera Facing")]
public class KZ_Camera_Facing : MonoBehaviour
{
	private void Update()
	{
		if (LevelScript.Instance.mainCamRootTrans == null)
		{
			return;
		}
		Vector3 forward = LevelScript.Instance.mainCamRootTrans.position - base.transform.position;
		Quaternion rotation = Quaternion.LookRotation(forward, Vector3.up);
		base.transform.rotation = rotation;
	}
}
