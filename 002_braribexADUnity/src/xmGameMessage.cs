/*
 * Shows a text message by setting the label and playing the out tween, then plays the in tween
 * after 30 seconds. Chapter 5 forces the text scale to 1.0. The first instance becomes the static
 * instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class xmGameMessage : MonoBehaviour
{
    public dfTweenVector3 messageOut, messageIn;
    public dfLabel label;
    public static xmGameMessage instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    IEnumerator OutMessage(string message)
    {
        label.Text = message;
        if (xmGameData.selectChapterNum == 5)
        {
            label.TextScale = 1.0f;
        }
        messageOut.Play();
        yield return new WaitForSeconds(30);
        messageIn.Play();
    }
}
