using UnityEngine;

// The monster pool (CacheType.MonsterNormal): Get(kind) hands out a free monster of that EnemyType, or a new copy
// of the prefab of that kind.
public class xmMstCache : xmCacheBase {

	public GameObject[] m_MstPrefabs;

	public override GameObject Get(int t)
	{
		foreach (GameObject go in _Cache)
		{
			if (!go.activeSelf && (int)go.GetComponent<xmMstBase>().m_enemyType == t)
				return go;
		}
		foreach (GameObject prefab in m_MstPrefabs)
		{
			if ((int)prefab.GetComponent<xmMstBase>().m_enemyType == t)
			{
				GameObject go = GameObject.Instantiate(prefab);
				go._SetActiveRecursively(false);
				_Cache.Add(go);
				return go;
			}
		}
		return null;
	}

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
