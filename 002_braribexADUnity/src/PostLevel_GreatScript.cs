/*
 * Great score screen: after the hat is set, plays a random Score_Good_1 to 3 animation and later
 * cross-fades to idle_good_1.
 */
using System;
using System.Collections;
using UnityEngine;

public class PostLevel_GreatScript : PostLevel_BaseScript
{
    /// <summary>
    /// Remembers which intro variant played so PlayIdle can wait to match it: 2 seconds for
    /// variants 1 and 3, 3 seconds for variant 2.
    /// </summary>
    private int i;

    public override void PlayIntro()
    {
        base.PlayIntro();
        this.i = UnityEngine.Random.Range(1, 4);
        base.Critter.GetComponent<Animation>().Play("Score_Good_" + this.i);
        base.StartCoroutine("PlayIdle");
    }

    private IEnumerator PlayIdle()
    {
        switch (this.i)
        {
        case 1:
            yield return new WaitForSeconds(2f);
            break;
        case 2:
            yield return new WaitForSeconds(3f);
            break;
        case 3:
            yield return new WaitForSeconds(2f);
            break;
        }
        base.Critter.GetComponent<Animation>().CrossFade("idle_good_1", 0.2f);
    }
}
