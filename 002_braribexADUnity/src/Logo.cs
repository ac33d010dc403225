/*
 * Plays a splash sequence on a UI Image: each sprite in texs fades in, holds for a second, fades
 * out and is followed by a one-second gap, and after the last one the scene named m_nextLevelName
 * is loaded. The fades step both alpha and fillAmount by a fixed amount per physics step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Logo : MonoBehaviour
{
    public UnityEngine.Sprite [] texs;
    public Image logo;
    public string  m_nextLevelName = "Level1";
    protected Vector2 screenSize;
	// Use this for initialization
    void Awake()
    {
        logo.sprite = texs[0];
        // Starts fully transparent so nothing shows before the first fade-in.
        logo.color = new Color(1, 1, 1, 0);
    }

    IEnumerator Start2()
    {
        // Once started, this separate timer loads the next scene after 43 seconds.
        yield return new WaitForSeconds(43f);
        Application.LoadLevel(m_nextLevelName);
    }

    IEnumerator Start()
    {

        bool reachEnd = false;

        int spriteIndex = 0;

        do
        {
            reachEnd = true;
            Debug.Log("Start");
            logo.sprite = texs[spriteIndex];

            yield return StartCoroutine(FadeTo(0.0f, 1.0f, 0.01f));


            yield return new WaitForSeconds(1f);



            yield return StartCoroutine(FadeFrom(1.0f, 0.0f, 0.01f));

            // With three sprites the loop runs for indices 0, 1 and 2, then stops because 2 equals
            // texs.Length - 1.
            if (spriteIndex >= texs.Length - 1)
            {
                reachEnd = true;
                Debug.Log("Sprite End");
            }
            else
            {
                reachEnd = false;
                spriteIndex++;
                Debug.Log("Next Sprite");
            }

            yield return new WaitForSeconds(1f);

        } while (!reachEnd);

        Debug.Log("To Load Level");

        Application.LoadLevel(m_nextLevelName);
    }

    IEnumerator FadeTo(float fromA, float toA, float speed)
    {
        // Adds speed every fixed update; with speed 0.01 from 0 to 1 that is about 100 steps,
        // roughly two seconds at a 0.02 s fixed step.
        float cacheA = fromA;
        
        while (cacheA <= toA)
        {
            yield return new WaitForFixedUpdate();
            cacheA += speed;

            logo.fillAmount = cacheA;

            logo.color = new Color(logo.color.r, logo.color.g, logo.color.b, cacheA);
        }
        Debug.Log("fade complete");
    }

    IEnumerator FadeFrom(float fromA, float toA, float speed)
    {
        float cacheA = fromA;
        while (cacheA >= toA)
        {
            yield return new WaitForFixedUpdate();

            // fillAmount is written before the decrement but alpha after, so the fill lags the
            // alpha by one step.
            logo.fillAmount = cacheA;

            cacheA -= speed;
            logo.color = new Color(logo.color.r, logo.color.g, logo.color.b, cacheA);
        }
        Debug.Log("fade complete");
    }
}
