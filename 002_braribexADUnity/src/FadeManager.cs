/*
 * Drives a full-screen black Image overlay. Awake makes it opaque; FadeIn and FadeOut run a
 * one-second alpha ramp through FadeCoroutine; FadeInOut darkens the screen and then clears it
 * over two seconds. Each ramp samples a Duration every frame and uses it as the Color.Lerp factor,
 * which Color.Lerp clamps to 0..1. ps.enabled is switched on before a fade and, on some paths, off
 * after it. Only FadeInOut keeps its coroutine handle, so only a new FadeInOut call stops the one
 * already running; FadeIn and FadeOut coroutines are not tracked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FadeManager : MonoBehaviour
{
    public Image ps;
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static FadeManager Instance = null;
    private Coroutine inOutCoroutine;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // Starts fully opaque black, so the scene stays hidden until a fade clears it.
        ps.color = new Color(0.0f, 0.0f, 0.0f, 1f);
    }

    public void DebugThis()
    {
        Debug.Log("Instance fademanager");
    }

    private IEnumerator FadeCamera()
    {
        // Ramps only the alpha, from 1 down to 0, and leaves ps.enabled as it was.
        var delay = new Duration(1.0f);
        var starting = 1;
        while (!delay.IsDone())
        {
            ps.color = new Color(0.0f, 0.0f, 0.0f, Mathf.Lerp(starting, 0.0f, delay.Value01()));
            yield return null;
        }
    }

    public void FadeIn()
    {
        ps.enabled = true;
        Fade(new Color(0f, 0f, 0f, 1f), new Color(0f, 0f, 0f, 0f), false);
    }

    public void FadeOut()
    {
        ps.enabled = true;
        Fade(new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 0f, 1f), true);
    }

    private void Fade(Color from, Color to, bool destroy)
    {
        StartCoroutine(FadeCoroutine(from, to, destroy));
    }

    public IEnumerator FadeCoroutine(Color start, Color end, bool destroy)
    {
        var delay = new Duration(1.0f);
        while (!delay.IsDone())
        {
            ps.color = Color.Lerp(start, end, delay.Value01());
            yield return null;
        }

        // The destroy flag only decides visibility afterwards. FadeOut passes true and leaves the
        // black overlay up; FadeIn passes false and hides the image once it is clear.
        ps.enabled = destroy;
    }

    public IEnumerator FadeCoroutineInOut(Color start, Color end)
    {
        ps.enabled = true;
        var delay = new Duration(1.0f);
        while (!delay.IsDone())
        {
            ps.color = Color.Lerp(start, end, delay.Value01());
            yield return null;
        }

        delay = new Duration(1.0f);
        while (!delay.IsDone())
        {
            ps.color = Color.Lerp(end, start, delay.Value01());
            yield return null;
        }

        ps.enabled = false;
    }

    public void FadeInOut()
    {
        // Stopping the previous run keeps two in-out ramps from writing ps.color on the same
        // frame.
        if (inOutCoroutine != null) StopCoroutine(inOutCoroutine);
        inOutCoroutine = StartCoroutine(FadeCoroutineInOut(new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 0f, 1f)));
    }
}
