/*
 * Main menu page. It forwards store-button calls to its top bar panel and switches the top bar to
 * the store button when shown. It also routes the currency buttons to the shop page and loads a
 * level by number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class xmPanelMenu : xmMenuPanelBase {

    
    private const string LABELCOINNAME = "LabelCoin";
    private const string LABELCRYSTALNAME = "LabelCrystal";
    private const string LABELPOWERNAME = "LabelPower";

    private const string LABELPLAYERLEVEL = "LabelPlayerLevel";
    private const string LABELNICKNAME = "LabelNickName";
    private const string LABELVIPLevel = "LabelVIPLevel";
  


    private const string IMGPLAYERICON = "UserIcon";
   
    public xmMenuPanelBase m_topPanel;
    public xmMenuPanelBase m_bodyPanel;

    public Text m_Title;
    public Text m_UserNameText;

    private Text m_LabelCoins;
    private Text m_LabelCrystal;
    private Text m_LabelPower;
    private Text m_LabelPlayerLavel;
    private Text m_LabelNickName;
    private Text m_LabelVIPLevel;

    private Image m_PlayerIcon;

    public override void InitUIItemsRef()
    {

    }


    public void UpdateTopBarLabels()
    {

    }
    /// <summary>
    /// Shadows the base version instead of overriding it, so calls through an xmMenuPanelBase
    /// reference run the base one.
    /// </summary>
    public IEnumerator CoroutineAddNumber(Text text, int from, int to)
    {
        float gapTime = 1.0f / (to - from);
        int temp = from;
        // Steps are about a hundredth of the range and at least 1. From 0 to 250 the step is 2,
        // giving 125 updates 0.004 seconds apart; from 0 to 50 the step is 1, giving 50 updates.
        int gapDis = (to - from) / 100;
        gapDis = gapDis > 0 ? gapDis : 1;
        while (temp < to)
        {
            // Capping at to makes the last value shown exactly to.
            temp = Mathf.Min(temp + gapDis, to);
            text.text = temp.ToString();
            yield return new WaitForSeconds(gapTime);
        }
    }

    public void UpdateUserInfoData()
    {

    }


    public override void ShowStoreBtn()
    {
        m_topPanel.ShowStoreBtn();
    }
    public override void HideStoreBtn()
    {
        m_topPanel.HideStoreBtn();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        m_PanelManager.ShowStoreBtn();
        m_PanelManager.HideBackBtn();
    }

    public void SetUserName(string name) {
        m_UserNameText.text = name;
    }

    #region BtnCallback
    public void OnCoinButtonClick()
    {
        // All three currency buttons open the same ShopCrystal page.
        m_PanelManager.OpenPage(MENUTYPE.ShopCrystal);
    }

    public void OnCrystalButtonClick()
    {
        m_PanelManager.OpenPage(MENUTYPE.ShopCrystal);
    }

    public void OnPowerButtonClick()
    {
        m_PanelManager.OpenPage(MENUTYPE.ShopCrystal);
    }
    #endregion


    public void LoadLevel(int levelIndex)
    {

        xmGameData.selectLevelNum = levelIndex;
        // Selecting a level restarts at chapter 1.
        xmGameData.selectChapterLevelNum = 1;
        // Level 3 loads the scene named "Level3".
        Application.LoadLevel("Level"+levelIndex);
    }



}
