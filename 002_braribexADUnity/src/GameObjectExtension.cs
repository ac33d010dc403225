/*
 * Extension methods the scripts use on scene objects: switching an object and every object below
 * it on or off, finding a descendant by name (or by a path under a descendant), and getting a
 * component from such a descendant.
 */
using UnityEngine;

public static class GameObjectExtension
{
	/// <summary>
	/// Sets the object and all of its descendants active or inactive.
	/// </summary>
	public static void _SetActiveRecursively(this GameObject go, bool state)
	{
		go.SetActive(state);
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++)
		{
			t.GetChild(i).gameObject._SetActiveRecursively(state);
		}
	}

	/// <summary>
	/// The first descendant called name, searched depth first; name may be a path ("a/b") that
	/// starts at any depth. Null when there is none.
	/// </summary>
	public static Transform FindChildByName(this Transform parent, string name)
	{
		Transform found = parent.Find(name);
		if (found != null)
		{
			return found;
		}
		for (int i = 0; i < parent.childCount; i++)
		{
			found = parent.GetChild(i).FindChildByName(name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// The component T on the descendant called childName, or null when either is missing.
	/// </summary>
	public static T GetChildComponent<T>(this Transform parent, string childName) where T : Component
	{
		Transform child = parent.FindChildByName(childName);
		return child == null ? null : child.GetComponent<T>();
	}
}
