/*
 * Body of the main menu. Hiding it swaps the top bar to the Back button, and showing it restores
 * the store button.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
public class xmPanelMenuBody : xmMenuPanelBase {


    public override void HidePanel()
    {
        base.HidePanel();

        
        // Only the hide path checks for a missing manager; ShowPanel calls it directly.
        if (m_PanelManager != null)
        {
            m_PanelManager.HideStoreBtn();
            m_PanelManager.ShowBackBtn();

        }
        else {

            Debug.Log("Can't find panelManager");
        }
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        
        m_PanelManager.ShowStoreBtn();
        m_PanelManager.HideBackBtn();
        
    }
	
}
