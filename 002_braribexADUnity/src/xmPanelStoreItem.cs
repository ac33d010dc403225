/*
 * Item store panel. Showing it hides the top bar's store button and shows the back button through
 * the shared panel manager; hiding it hides the base panel and restores the store button.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmPanelStoreItem : xmMenuPanelBase
{
    /// <summary>
    /// Manager the item
    /// </summary>
    public Transform m_storeItemObj;

    #region Public Methods
    public void HideAll()
    {
        base.HideAll();
    }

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
    #endregion 
}
