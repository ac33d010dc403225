/*
 * Schedules this object and every descendant for removal after Delay seconds.
 */
using System;
using UnityEngine;

public class DestroyAfterDelay : MonoBehaviour
{
	private void Start()
	{
		// The result includes this object's own transform, so the root is removed too.
		Transform[] componentsInChildren = base.GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i] != null)
			{
				UnityEngine.Object.Destroy(componentsInChildren[i].gameObject, this.Delay);
			}
		}
	}

	public float Delay = 1f;
}
