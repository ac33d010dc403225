/*
 * One second after Start, OnDead spawns the "characters/EnemyZombile" resource at the egg's
 * position, unrotated, and keeps it in CreatedEnemy.
 */
using UnityEngine;
using System.Collections;

public class csEgg : MonoBehaviour {
	
	GameObject CreatedEnemy;
	
	Transform thisT;
	bool CreatChild=false;
	void Awake()
	{
		thisT=transform;
	}
	
	IEnumerator Start()
	{
		yield return new WaitForSeconds(1f);
		OnDead();
	}
	
	public void OnDead()
	{
		int p=UnityEngine.Random.Range(0,100);
		CreatedEnemy=Instantiate(Resources.Load("characters/EnemyZombile"),thisT.position,Quaternion.identity)as GameObject;

	}
}
