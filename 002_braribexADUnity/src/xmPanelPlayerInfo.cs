/*
 * Player info page that fades in from transparent when shown and swaps the top bar to Back. Its
 * HidePanel does nothing, leaving ScalerFinish to run the base hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmPanelPlayerInfo : xmMenuPanelBase
{

    CanvasGroup m_Group;

    public override void InitUIItemsRef()
    {
        m_Group = GetComponent<CanvasGroup>();
    }




    public override void HidePanel()
    {
    }

    void ScalerFinish()
    {
        base.HidePanel();
        m_PanelManager.ShowStoreBtn();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        m_PanelManager.HideStoreBtn();

        m_PanelManager.ShowBackBtn();
        // The fade starts from alpha 0 right after the base show.
        StartCoroutine(FadeToShow(m_Group));
    }

}
