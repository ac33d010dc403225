/*
 * Win screen that reveals four dialogue lines in turn and then enables the continue button.
 * ShowMessage starts the coroutine, which takes its lines from messages, picked by the selected
 * map index and split on '#'. TryAgain reloads the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class xmPanelWin : xmMenuPanelBase
{
    public xmMsgItem[] msgList;

    public Button m_continueBtn;

    public string[] messages = {  string.Empty, 
                                 "这里到底是哪里？#我也不知道#我想你#别怕，马上就好了。",
                                  "我有点累了#我还好#什么时候才能牵你手#快了。", 
                                  "雨好烦人#是的。#还继续吗？#恩！", 
                                  "中学数学用上了#对的。#下面还会怎么样啊？#再看看吧！",
                                  "死亡之光真可怕#必须躲开它。#你害怕么？#我不怕", 
                                  "我不敢相信我还活着#真幸运#还有么?#看看去!",
                                  "我有点累了#我还好#什么时候才能牵你手#我也在想", 
                                  "雨好烦人#是的。#还继续吗？#恩！", 
                                  "雨好烦人#是的。#还继续吗？#恩！",
                                  "雨好烦人#是的。#还继续吗？#恩！"};


    

    //~~~~~Audio
    public xmAudioCtrl m_audioCtrl;

    #region Public Methods
    /// <summary>
    /// 显示台词
    /// </summary>
    public void ShowMessage()
    {
        StartCoroutine(ShowMessageRountine());
    }

    private IEnumerator ShowMessageRountine()
    {
        // Each filled entry holds four parts, so "a#b#c#d" splits into the four lines shown by
        // msgList[0] to msgList[3].
        string[] list = messages[xmGameSettings.m_selectMapIndex].Split('#');
        for (int i = 0; i < 4; i++)
        {
            // The wait comes before each line, so lines appear at 2, 4, 6 and 8 seconds and the
            // button at 10.
            yield return new WaitForSeconds(2f);
            msgList[i].SetContent(list[i]);
            msgList[i].Show();
            Debug.Log("Show");
        }

        yield return new WaitForSeconds(2f);
        m_continueBtn.interactable = true;
    }





    public void TryAgain()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public void ToNextLevel()
    {
    }
    #endregion
}
