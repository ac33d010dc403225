/*
 * Good score screen: after the hat is set, plays a random Score_Bad_1 to 3 animation, then
 * cross-fades to idle_bad_1 after three seconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class PostLevel_GoodScript : PostLevel_BaseScript
{
    public override void PlayIntro()
    {
        base.PlayIntro();
        base.Critter.GetComponent<Animation>().Play("Score_Bad_" + UnityEngine.Random.Range(1, 4));
        base.StartCoroutine("PlayIdle");
    }

    private IEnumerator PlayIdle()
    {
        yield return new WaitForSeconds(3f);
        base.Critter.GetComponent<Animation>().CrossFade("idle_bad_1", 0.2f);
    }
}
