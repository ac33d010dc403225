/*
 * Popup that shows a short text over a point in the world. SetAndShowPanel shows the panel and
 * converts the world point to screen coordinates with the game camera. It places the popup there
 * at zero scale and starts the Fly coroutine, which waits three seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class xmPopupGetItem : xmMenuPanelBase
{
    public Text m_Text;
    public RectTransform m_RectTransform;
    private Coroutine m_FlyRoutine;

    public override void InitUIItemsRef()
    {
        m_RectTransform = GetComponent<RectTransform>();
    }

    public void SetText(string txt)
    {
        m_Text.text = txt;
    }

    public override void SetAndShowPanel(string txt, Vector3 pos)
    {
        if (m_FlyRoutine != null) StopCoroutine(m_FlyRoutine);
        base.ShowPanel();
        m_Text.text = txt;
        Vector3 screenPos = xmGameManager.Instance.m_GameCam.WorldToScreenPoint(pos);
        m_RectTransform.position = screenPos;
        m_RectTransform.localScale = Vector3.zero;
        m_FlyRoutine = StartCoroutine(Fly());
    }

    public void OnEnable()
    {
        // Scale is also reset on every enable, so the popup starts from zero scale.
        m_RectTransform.localScale = Vector3.zero;
    }

    public void OnDisable()
    {
    }

    IEnumerator Fly()
    {
        if (m_RectTransform.localScale.x > 0.1f)
        {
        }
        yield return new WaitForSeconds (3f);
    }
}
