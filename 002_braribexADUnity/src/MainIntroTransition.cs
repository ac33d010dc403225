/*
 * Runs an endless title-screen loop: each cycle plays one of two critter animations at random,
 * waits 3.5 seconds, plays the guard animation, waits 5 seconds and starts again, so one cycle
 * lasts 8.5 seconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class MainIntroTransition : MonoBehaviour
{
    public GameObject Critter1;

    public GameObject Critter2;

    public GameObject Guard;

    public GameObject Background;

    void Start()
    {
        this.StartAnimationLoop();
    }

    private void StartAnimationLoop()
    {
        base.StartCoroutine("AnimationLoop");
    }

    private IEnumerator AnimationLoop()
    {
        // Range with integer bounds excludes the upper one, so r is 0 or 1, an even chance for
        // each critter.
        int r = UnityEngine.Random.Range(0, 2);
        if (r == 1)
        {
            this.Critter1.GetComponent<Animation>().Play();
        }
        else
        {
            this.Critter2.GetComponent<Animation>().Play();
        }
        yield return new WaitForSeconds(3.5f);
        this.Guard.GetComponent<Animation>().Play();
        yield return new WaitForSeconds(5f);
        this.StartAnimationLoop();
    }
}
