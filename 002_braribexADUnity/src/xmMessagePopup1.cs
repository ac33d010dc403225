/*
 * Shows a title, message and one button whose click action is replaced on each call, so only the
 * latest action is attached.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class xmMessagePopup1 : xmMenuPanelBase {

    public Text m_Title;
    public Text m_Content;
    public Button m_OneButton;

    public Text m_BtnText;
    private UnityAction m_LastAct;
    public override void ShowPopupWithOneButton(string title, string message, string buttontext, UnityAction act)
    {
        SetData(title, message);
        m_BtnText.text = buttontext;
        // Only the listener this class added is removed; listeners attached elsewhere stay.
        if (m_LastAct != null)
            m_OneButton.onClick.RemoveListener(m_LastAct);
        m_LastAct = act;
        m_OneButton.onClick.AddListener(act);
        ShowPanel();
    }

    void SetData(string title, string content)
    {
        m_Title.text = title;
        m_Content.text = content;
    }
}
