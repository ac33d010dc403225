/*
 * Base of a menu that lives as one prefab instance (QuitMenu). Destroy removes that instance's
 * GameObject.
 */
using UnityEngine;

public class PrefabSingleton<T> : MonoBehaviour where T : PrefabSingleton<T>
{
	public void Destroy()
	{
		Object.Destroy(gameObject);
	}
}
