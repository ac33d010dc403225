/*
 * A pool that creates MaxCount inactive copies of Prefab up front and hands out inactive ones; an
 * object counts as free exactly while it is inactive, so callers must activate what they take and
 * deactivate it to give it back. Batch getters collect several free objects at once.
 */
using UnityEngine;
/// <summary>
/// xmCache 对象池
/// 用来临时存储GameObject对象,在需要的时候Get
///  Possible use: Bullet, HitEffect
/// </summary>
public class xmCache : xmCacheBase
{



    /// <summary>
    /// Number of copies made by Init; zero or less makes none.
    /// </summary>
    public int MaxCount;

    public override void Init()
    {
        for (int i = 0; i < MaxCount; i++)
        {
            GameObject go = null;
            if (Prefab != null)
            {

                go = GameObject.Instantiate(Prefab);
                // Copies get their index appended, so the third copy of a prefab named Shot is
                // named Shot(Clone)2.
                go.name = go.name + i.ToString();
                go.SetActive(false);

                _Cache.Add(go);
            }
            else
            {
                // Logged once per intended copy, so a missing prefab with MaxCount 5 logs five
                // times.
                Debug.Log("Not set prefab");
            }

        }
    }



    public override GameObject Get()
    {

        // Uses the base scan, which grows the pool when nothing is free.
        return base.Get();
    }

    public override GameObject[] Get2()
    {
        // Unlike Get, the batch getters never grow the pool: with only one free object, Get2
        // returns it and a null in slot 1.
        GameObject[] tempArray = new GameObject[2];
        int tempcount = 0;
        for (int i = 0; i < _Cache.Count; i++)
        {
            if (!_Cache[i].gameObject.activeSelf)
            {
                // Returned objects stay inactive, so two calls in a row without activating them
                // return the same objects.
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
    public override GameObject[] Get3()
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

    public override GameObject[] Get6()
    {
        int WantCount = 6;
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

    public override GameObject[] GetX(int x)
    {
        // The array length is exactly x; slots past the number of free objects stay null.
        int WantCount = x  ;
        GameObject[] tempArray = new GameObject[WantCount];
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
}
