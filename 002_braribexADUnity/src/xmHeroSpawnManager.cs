/*
 * Start and SpawnAll have empty bodies, so this component does nothing.
 */
using UnityEngine;

public class xmHeroSpawnManager : MonoBehaviour {
	void Start()
	{
		
	}

	public void SpawnAll()
	{
	}
}
