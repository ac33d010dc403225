/*
 * Top bar that shows, hides and selects its Back and store buttons on request and holds the single
 * back action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class xmPanelMenuTop : xmMenuPanelBase {

    public Button m_btnBack;
    public Button m_btnStore;
    public override void HideStoreBtn()
    {
        m_btnStore.gameObject._SetActiveRecursively(false);
    }

    public override void ShowStoreBtn()
    {
        if (!m_btnStore.gameObject.activeSelf)
            m_btnStore.gameObject._SetActiveRecursively(true);
            // Select runs on every call, even when the button was already active, so the store
            // button takes the current selection.
            m_btnStore.Select();
        

    }

    public override void HideBackBtn()
    {
        m_btnBack.gameObject._SetActiveRecursively(false);
    }

    public override void ShowBackBtn()
    {
        if(!m_btnBack.gameObject.activeSelf)
        m_btnBack.gameObject._SetActiveRecursively(true);
        m_btnBack.Select();
    }

    public override void SetBackBtnAction(UnityAction act)
    {
        // Clearing first keeps only one back action attached.
        m_btnBack.onClick.RemoveAllListeners();
        m_btnBack.onClick.AddListener(act);
    }
}
