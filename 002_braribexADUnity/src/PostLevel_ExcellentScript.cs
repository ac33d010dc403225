/*
 * Excellent score screen: after the hat is set, plays one of Score_Awesome_1 to 3 at random (the
 * integer Range excludes 4), then cross-fades to idle_awesome_1 two seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

public class PostLevel_ExcellentScript : PostLevel_BaseScript
{
    public override void PlayIntro()
    {
        base.PlayIntro();
        base.Critter.GetComponent<Animation>().Play("Score_Awesome_" + UnityEngine.Random.Range(1, 4));
        base.StartCoroutine("PlayIdle");
    }

    private IEnumerator PlayIdle()
    {
        yield return new WaitForSeconds(2f);
        base.Critter.GetComponent<Animation>().CrossFade("idle_awesome_1", 0.2f);
    }
}
