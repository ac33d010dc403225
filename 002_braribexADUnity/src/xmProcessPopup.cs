/*
 * Loading popup whose label is reset to a fixed default text on every ShowPanel; SetContent
 * replaces it afterwards.
 */
using UnityEngine;
using UnityEngine.UI;


public class xmProcessPopup : xmMenuPanelBase {
    public Text m_Label;
  
    public override void ShowPanel()
    {
        m_Label.text = "加载中，请稍后...";
         base.ShowPanel();
    }

    public override void SetContent(string content)
    {
        m_Label.text = content;
    }
}
