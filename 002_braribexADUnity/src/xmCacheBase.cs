/*
 * Base class for a pool of GameObjects keyed by a CacheType: on Awake it registers itself with an
 * xmCacheManager and then calls Init to fill the pool. Free objects are those whose activeSelf is
 * false; Get takes the first one or instantiates a new copy, and the batch getters gather up to a
 * fixed count. The overloads taking a weapon type, an int or network arguments return null here
 * and exist for subclasses to override.
 */
using UnityEngine;
using System.Collections.Generic;

public class xmCacheBase : MonoBehaviour
{
    public GameObject Prefab;
    public CacheType m_Type;

    /// <summary>
    /// Every object the pool owns, active or not; list order decides which free object is handed
    /// out first.
    /// </summary>
    public List<GameObject> _Cache = new List<GameObject>();
    void Awake()
    {
        // Uses the singleton when the manager has already woken; otherwise it looks for one on
        // this object or a parent, which covers pools whose Awake runs before the manager's. A
        // repeated CacheType on the same manager throws in Dictionary.Add.
        if (xmCacheManager.m_Instance != null)
        {
            xmCacheManager.m_Instance.AddCache(m_Type, this);
        }
        else
        {
            gameObject.GetComponentInParent<xmCacheManager>().AddCache(m_Type, this);
        }
        Init();
    }


    public virtual void Init()
    {

    }

    public virtual GameObject Get()
    {


        GameObject go = null;
        // Linear scan for the first inactive object; cost grows with the pool size.
        for (int i = 0; i < _Cache.Count; i++)
        {
            if (!_Cache[i].gameObject.activeSelf)
            {
                go = _Cache[i];
                break;
            }
        }
        // No free object: the pool grows by one new copy, passed through
        // _SetActiveRecursively(false) before being added; nothing here removes objects, so the
        // list only grows.
        if (go == null)
        {
            go = GameObject.Instantiate(Prefab);
            go._SetActiveRecursively(false);

            _Cache.Add(go);
        }
        // The object is returned as is; the caller activating it is what marks it as taken.
        return go;
    }
    public virtual GameObject[] Get2()
    {
        // Collects at most two free objects in list order; with none free both slots are null, and
        // no new copies are made.
        GameObject[] tempArray = new GameObject[2];
        int tempcount = 0;
        for (int i = 0; i < _Cache.Count; i++)
        {
            if (!_Cache[i].gameObject.activeSelf)
            {
                tempArray[tempcount] = _Cache[i];
                tempcount++;
                if (tempcount >= 2)
                {
                    break;
                }
            }
        }
        return tempArray;
    }
    public virtual GameObject[] Get3()
    {
        int WantCount = 3;
        GameObject[] tempArray = new GameObject[3];
        int tempcount = 0;
        for (int i = 0; i < _Cache.Count; i++)
        {
            if (!_Cache[i].gameObject.activeSelf)
            {
                tempArray[tempcount] = _Cache[i];
                tempcount++;
                if (tempcount >= WantCount)
                {
                    break;
                }
            }
        }
        return tempArray;
    }

    public virtual GameObject[] Get6()
    {
        int WantCount = 6;
        // Same scan with a limit of six; a pool of ten with four free yields those four followed
        // by two nulls.
        GameObject[] tempArray = new GameObject[6];
        int tempcount = 0;
        for (int i = 0; i < _Cache.Count; i++)
        {
            if (!_Cache[i].gameObject.activeSelf)
            {
                tempArray[tempcount] = _Cache[i];
                tempcount++;
                if (tempcount >= WantCount)
                {
                    break;
                }
            }
        }
        return tempArray;
    }

    public virtual GameObject Get(WeaponType t)
    {


        return null;
    }
    public virtual GameObject Get(int t)
    {


        return null;
    }
    public virtual GameObject[] GetX(int x)
    {


        // Pools such as xmCache replace this; here it returns null.
        return null;
    }
    /// <summary>
    /// Get one object in net work.
    /// => 怪物--自身产生
    /// </summary>
    /// <returns>The in network.</returns>
    /// <param name="kind">Kind.</param>
    public virtual GameObject GetInNetwork(int kind)
    {
        return null;
    }
    /// <summary>
    /// Get one object in net work with specialArg.
    /// => 怪物--自身产生
    /// </summary>
    /// <returns>The in network.</returns>
    /// <param name="kind">Kind.</param>
    public virtual GameObject GetInNetwork(int kind, int ammonum)
    {
        return null;
    }
    /// <summary>
    /// Get one object in net work.
    /// => 怪物--服务器产生
    /// </summary>
    /// <returns>The in network.</returns>
    /// <param name="v">V.</param>
    /// <param name="kind">Kind.</param>
    public virtual GameObject GetInNetwork(Vector3 v, int kind)
    {
        return null;
    }
    /// <summary>
    /// Get one object in network with specialArg.
    /// => 怪物--服务器产生
    /// </summary>
    /// <returns>The in network.</returns>
    /// <param name="v">V.</param>
    /// <param name="kind">Kind.</param>
    public virtual GameObject GetInNetwork(Vector3 v, int kind, object[] datas)
    {
        return null;
    }
}
