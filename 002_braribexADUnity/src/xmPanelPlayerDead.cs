/*
 * Page shown when the player dies. It counts the coin and score texts up from zero and offers a
 * respawn button. ShowPanelWithAction wires the respawn action and opens the page after a
 * one-second delay.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class xmPanelPlayerDead :xmMenuPanelBase {

  
    private const string NAME_SCORE = "Score";
    private const string NANME_COIN = "Coin";
    private const string NAME_RESPAWNBUTTON = "BtnRespawn";
    private Text m_Score;
    private Text m_Coin;
    public Button m_RespawnButton;
    public xmAudioCtrl m_audioCtrl;
    public override void ShowPanel()
    {
        base.ShowPanel();
        m_RespawnButton.Select();

    }

    public override void InitUIItemsRef()
    {
        m_Score = transform.GetChildComponent<Text>(NAME_SCORE);
        m_Coin = transform.GetChildComponent<Text>(NANME_COIN);
       
        // Overwrites the Inspector-assigned button with the child named BtnRespawn; m_audioCtrl is
        // likewise replaced by this object's own component.
        m_RespawnButton = transform.GetChildComponent<Button>(NAME_RESPAWNBUTTON);
        m_audioCtrl = GetComponent<xmAudioCtrl>();

      
    }

    public void UpdateData()
    {
        // Coins count up to twice the score, so a score of 150 counts the coin text to 300.
        StartCoroutine(CoroutineAddNumber(m_Coin, 0, xmGameManager.Instance.GetScore() * 2));
        TimeSpan ts = TimeSpan.FromSeconds((int)xmGameManager.Instance.m_LastedTime);
        StartCoroutine(CoroutineAddNumber(m_Score, 0, xmGameManager.Instance.GetScore()));
        
        m_Score.text = xmGameManager.Instance.GetScore().ToString();
    }

    public IEnumerator CoroutineAddNumber(Text text, int from, int to)
    {
        float maxTime = 2f;
        float gapTime = 0.1f;
        // The count takes about 2 seconds in 20 steps of 0.1 seconds, so 0 to 300 steps by 15. A
        // range under 20, such as 0 to 10, steps by 1 and finishes in 10 updates.
        int distance = (int)((to - from) / (maxTime / gapTime));
        if (distance < 1)
            distance = 1;
        int temp = from;
        while (temp < to)
        {
            temp = Mathf.Min(temp + distance, to);
            text.text = temp.ToString();
            yield return new WaitForSeconds(gapTime);
        }
    }

    public override void ShowPanelWithAction(UnityEngine.Events.UnityAction act)
    {
        m_RespawnButton.onClick.RemoveAllListeners();
        m_RespawnButton.onClick.AddListener(act);
        // HidePanel is added after act, so the action runs before the page hides.
        m_RespawnButton.onClick.AddListener(HidePanel);
        // The page appears one second later, not immediately.
        StartCoroutine(YieldShowPanel(1.0f));

    }

    IEnumerator YieldShowPanel(float time)
    {

        yield return new WaitForSeconds(time);
        ShowPanel();
    }
}
