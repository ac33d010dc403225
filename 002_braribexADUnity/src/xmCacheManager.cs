/*
 * Keeps one pool per CacheType and forwards every request to the pool registered for that type.
 * Pools add themselves from their own Awake, so the table fills as pool objects wake; a request
 * for a type with no pool logs the type and returns null instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 用来管理Cache
/// 包括 Bullet Enemy HitEffect
/// </summary>
public class xmCacheManager : MonoBehaviour
{

    /// <summary>
    /// The first manager to wake becomes the shared instance; pools under a later manager reach it
    /// only through GetComponentInParent.
    /// </summary>
    public static xmCacheManager m_Instance;

    /// <summary>
    /// One pool per type; AddCache throws on a second pool for the same type.
    /// </summary>
    Dictionary<CacheType, xmCacheBase> m_CacheData = new Dictionary<CacheType, xmCacheBase>();
    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
    }

    public void AddCache(CacheType t, xmCacheBase c)
    {
        m_CacheData.Add(t, c);
    }
    /// <summary>
    /// Returns one object from the pool, which may grow it; the object comes back inactive.
    /// </summary>
    public GameObject Get(CacheType t)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].Get();
        }
        Debug.Log("Cache data don't have:" + t);
        return null;
    }
    /// <summary>
    /// Batch requests return fixed-length arrays that can hold nulls when the pool has too few free
    /// objects, or null itself for an unknown type.
    /// </summary>
    public GameObject[] Get2(CacheType t)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].Get2();
        }
        Debug.Log("Cache data don't have:" + t);
        return null;
    }
    public GameObject[] Get3(CacheType t)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].Get3();
        }
        Debug.Log("Cache data don't have:" + t);
        return null;
    }

    public GameObject[] Get6(CacheType t)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].Get6();
        }
        Debug.Log("Cache data don't have:" + t);
        return null;
    }
    /// <summary>
    /// Typed, numbered and network lookups pass straight to the pool's overrides; the base pool
    /// answers null for all of them.
    /// </summary>
    public GameObject Get(CacheType t, WeaponType k)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].Get(k);
        }
        Debug.Log("there have no cache of this type" + t);
        return null;
    }
    public GameObject Get(CacheType t, int k)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].Get(k);
        }
        Debug.Log("there have no cache of this type" + t);
        return null;
    }
    public GameObject GetInNetwork(CacheType t, int kind)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].GetInNetwork(kind);
        }
        Debug.Log("Cache data don't have:" + t);
        return null;
    }
    public GameObject GetInNetwork(Vector3 v, CacheType t, int kind)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].GetInNetwork(v, kind);
        }
        Debug.Log("Cache data don't have:" + t);
        return null;
    }
    public GameObject GetInNetwork(Vector3 v, CacheType t, int kind, object[] data)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].GetInNetwork(v, kind, data);
        }
        Debug.Log("Cache data don't have:" + t);
        return null;
    }
    /// <summary>
    /// Returns an array of length k from pools that override GetX; the base pool returns null.
    /// </summary>
    public GameObject[] GetX( CacheType t, int k)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].GetX(k );
        }
        Debug.Log("Cache data don't have:" + t);
        return null;
    }



}
