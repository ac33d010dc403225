/*
 * Announcement popup with one button. On setup it hooks the button to HidePanel and records itself
 * in the static instance if none is set. Showing it makes the main menu panel non-interactive, and
 * hiding restores that. While the current menu type is Menu, hiding also shows the store button
 * again. ShowPopupWithOneButton fills the texts and sets the button to HidePanel and the caller action.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;


public class xmPopupAnnouncement : xmMenuPanelBase {
    public static xmPopupAnnouncement instance;

    public Text m_Title;
    public Text m_Content;
    public Button m_OneButton;
    public Text m_BtnText;

    public override void InitUIItemsRef()
    {
        m_OneButton.onClick.AddListener(HidePanel);
        if (instance == null)
        {
            instance = this;
        }
    }

    #region Public Methods
    public override void HidePanel()
    {
        // The IsShow checks make a second hide or show do nothing, so the menu's interactable
        // state is switched once per open.
        if (IsShow)
        {
            base.HidePanel();
            m_IsShow = false;
            m_PanelManager.m_menuPanels[MENUTYPE.Menu].SetInteractable(true);
            if (m_PanelManager.m_menuType == MENUTYPE.Menu)
            {
                m_PanelManager.m_menuPanels[MENUTYPE.Menu].ShowStoreBtn();

            }
        }
    }

    public override void ShowPanel()
    {

        if (!IsShow)
        {
            m_PanelManager.m_menuPanels[MENUTYPE.Menu].SetInteractable(false);
            base.ShowPanel();
        }
    }

    public void GetAnnouncement()
    {
    }

    public override void ShowPopupWithOneButton(string title, string message, string buttontext, UnityEngine.Events.UnityAction act)
    {
        SetData(title, message);
        m_BtnText.text = buttontext;
        m_OneButton.onClick.RemoveAllListeners();
        m_OneButton.onClick.AddListener(HidePanel);
        m_OneButton.onClick.AddListener(act);
        ShowPanel();
    }
    #endregion
    #region Private Methods
    private void SetData(string title, string content)
    {
        m_Title.text = title;
        m_Content.text = content;
    } 
    #endregion

}
