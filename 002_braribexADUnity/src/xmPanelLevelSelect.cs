/*
 * While this page is shown, the top bar offers Back instead of the store button; hiding the page
 * brings the store button back.
 */
using UnityEngine;
using UnityEngine.UI;
public class xmPanelLevelSelect : xmMenuPanelBase {


    public override void HidePanel()
    {
        base.HidePanel();
        m_PanelManager.ShowStoreBtn();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        m_PanelManager.HideStoreBtn();
        m_PanelManager.ShowBackBtn();
    }

  

}
