/*
 * Plays one of three grab animations at random when started.
 */
using System;
using UnityEngine;

public class xmMajiRandomAnim : MonoBehaviour
{
    public Animation anim;
    string[] animsName = new string[] { "", "grab_1", "grab_2", "grab_3" };

    void Start()
    {
        // The int Range excludes its upper bound, so the index is 1 to 3 and never picks the empty
        // first entry.
        anim.Play(animsName[UnityEngine.Random.Range(1, 4)]);
    }

}
