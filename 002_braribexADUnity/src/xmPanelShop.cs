/*
 * Shop page that shows Back in place of the store button. Its HidePanel does nothing;
 * ScalingFinish runs the base hide and brings the store button back.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmPanelShop : xmMenuPanelBase {


    public Transform m_storeItemObj;
    public override void InitUIItemsRef()
    {

    }


    /// <summary>
    /// Declared without override, so it shadows the base HideAll; through a base reference the base
    /// version runs.
    /// </summary>
    public void HideAll()
    {
        base.HideAll();

    }

    public override void HidePanel()
    {

      
    }

    void ScalingFinish()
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


    public void AddCoins(int num) {
        // Refreshes the top bar labels through the manager's main menu panel.
        m_PanelManager.GetPanelMenu().UpdateTopBarLabels();
    }


    public void AddCrystal(int num)
    {
        m_PanelManager.GetPanelMenu().UpdateTopBarLabels();
    }
    
}
