/*
 * Pet store panel, built like the item store: showing it swaps the store button for the back
 * button through the panel manager, and hiding it brings the store button back.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmPanelStorePet : xmMenuPanelBase
{
    /// <summary>
    /// Manager the pet items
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
