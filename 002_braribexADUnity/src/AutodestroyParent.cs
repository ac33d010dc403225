/*
 * Removes its own object on the first frame after it has no children left.
 */
using System;
using UnityEngine;

public class AutodestroyParent : MonoBehaviour
{
	private void Update()
	{
		if (base.transform.childCount == 0)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
