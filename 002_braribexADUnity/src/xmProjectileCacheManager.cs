/*
 * Pools projectiles: Awake creates MaxCount inactive copies of Prefab, each named with its index.
 * Get returns the first inactive copy, or null when all are active, without growing the pool.
 */
using UnityEngine;
using System.Collections.Generic;
public class xmProjectileCacheManager:MonoBehaviour
{
    public static xmProjectileCacheManager Instance;
    public int MaxCount;
    public GameObject Prefab;
    public List<GameObject> _Cache = new List<GameObject>();
    public void Init()
    {
        for(int i=0;i<MaxCount ;i++ )
        {
            GameObject _go = GameObject.Instantiate(Prefab) as GameObject;
            _go.name = _go.name+ i.ToString();
            _go._SetActiveRecursively(false);
            _Cache.Add(_go);
        }
    }

    public GameObject Get()
    {
        for(int i=0;i<_Cache.Count;i++)
        {
            // An object counts as free while inactive, so callers claim it by activating it.
            if(!_Cache[i].gameObject.activeSelf)
            {
                return _Cache[i];
            }
        }
        return null;
    }

    void Awake()
    {
        Instance = this;
        Init();
    }
}
