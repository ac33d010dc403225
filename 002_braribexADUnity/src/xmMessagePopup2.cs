/*
 * Fills a two-button popup. Each call clears both buttons' listeners before wiring the new
 * actions, so earlier actions never fire again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

//2 buttons
public class xmMessagePopup2 : xmMenuPanelBase {

    public Text m_Title;
    public Text m_Content;
    public Button m_OneButton;
    public Button m_TwoButton;

    public Text m_Btn1Text;
    public Text m_Btn2Text;
    public override void ShowPopupWithOneButton(string title, string message, string buttontext, UnityAction act)
    {
        SetData(title, message);
        m_Btn1Text.text = buttontext;
        // The one-button form still uses the second button, labelled "Back", which only hides the
        // popup.
        m_Btn2Text.text = "Back";
        m_OneButton.onClick.RemoveAllListeners();
        m_TwoButton.onClick.RemoveAllListeners();
        // act is added before HidePanel, so it runs first and the popup then closes.
        m_OneButton.onClick.AddListener(act);
        m_OneButton.onClick.AddListener(HidePanel);
        m_TwoButton.onClick.AddListener(HidePanel);
        ShowPanel();
    }

    public override void ShowPopupWithTwoButton(string title, string message, string button1text, UnityAction act, string button2text, UnityAction act2)
    {
        SetData(title, message);
        m_Btn1Text.text = button1text;
        m_Btn2Text.text = button2text;
        m_OneButton.onClick.RemoveAllListeners();
        m_TwoButton.onClick.RemoveAllListeners();
        m_OneButton.onClick.AddListener(act);
        m_OneButton.onClick.AddListener(HidePanel);
        // The second button runs only act2; the popup stays open unless act2 hides it.
        m_TwoButton.onClick.AddListener(act2);
        ShowPanel();
    }

    void SetData(string title, string content)
    {
        m_Title.text = title;
        m_Content.text = content;
    }
}
