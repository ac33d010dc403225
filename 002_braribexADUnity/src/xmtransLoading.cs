/*
 * Loading slideshow that shows sprites "1", "2" and "3" in turn, each faded in by tweenShow. The
 * first two are faded out by tweenHide. After about ten seconds it loads the scene named in the
 * static loadTo, which the caller must set before this scene starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class xmtransLoading : MonoBehaviour
{
    public dfSprite sprite;
    public dfTweenColor32 tweenHide;
    public dfTweenColor32 tweenShow;
    public static string loadTo;
    IEnumerator Start()
    {
        sprite.SpriteName = "1";
        tweenShow.Play();
        yield return new WaitForSeconds(3);
        tweenHide.Play();
        yield return new WaitForSeconds(1);
        sprite.SpriteName = "2";
        tweenShow.Play();
        yield return new WaitForSeconds(3);
        tweenHide.Play();
        yield return new WaitForSeconds(1);
        sprite.SpriteName = "3";
        tweenShow.Play();
        yield return new WaitForSeconds(2);
        Application.LoadLevelAsync(loadTo);
    }
    void Update()
    {

    }

}
