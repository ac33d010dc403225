/*
 * Shows the hat-power timer as a draining fill bar. HatOn shows both sprites, refills the bar and
 * restarts SliderHat, which lowers FillAmount by 0.1/7.5 every 0.1 seconds, emptying in about 7.5
 * seconds. HatOff hides both sprites, and Awake calls it so the bar starts hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class xmHatPowerSlider : MonoBehaviour
{
    public dfSprite hatSprite;
    public dfSprite hatBackSprite;
    void Awake()
    {
        HatOff();
    }

    public void HatOn()
    {
        hatSprite.IsVisible = true;
        hatBackSprite.IsVisible = true;
        hatSprite.FillAmount = 1;

        // Stopping by name first makes a repeated HatOn restart the countdown instead of running
        // two countdowns against the same sprite.
        StopCoroutine("SliderHat");
        StartCoroutine("SliderHat");

        return;
    }

    IEnumerator SliderHat()
    {
        float time = 7.5f;
        while (time>0.0f)
        {
            time -= 0.1f;
            hatSprite.FillAmount = time/ 7.5f;

            yield return new WaitForSeconds(0.1f);
        }
    }

    public void HatOff()
    {
        hatSprite.IsVisible = false;
        hatBackSprite.IsVisible = false;
    }
}
