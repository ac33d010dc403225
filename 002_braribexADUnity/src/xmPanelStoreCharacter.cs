/*
 * Character store panel. Showing it uses the shared panel manager to swap the top bar's store
 * button for the back button. It then rebuilds the hero scroll list, selects Jack and spawns a
 * hand model loaded from Resources into the field hand. HidePanelCallBack undoes this: it hides
 * the base panel, restores the store button and destroys that hand.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmPanelStoreCharacter : xmMenuPanelBase
{
    /// <summary>
    /// Manager the character items
    /// </summary>
    public Transform m_storeItemObj;
    public xmStoreCharacterRef m_StoreCharacterRef;

    public ScrollRect m_ScrollRect;
    public GameObject m_ScrollItemPrefab;

    public Transform SliderTransform;

    public GameObject hand;

    public override void InitUIItemsRef()
    {
        InitToCreatHeroList();
    }

    #region Public Methods

    public void HideAll()
    {
        base.HideAll();
    }

    public override void HidePanel()
    {
    } 
    #endregion

    private void HidePanelCallBack()
    {
        base.HidePanel();
        m_PanelManager.ShowStoreBtn();
        HideHand();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        m_PanelManager.HideStoreBtn();
        m_PanelManager.ShowBackBtn();
        InitHeroScorllList();

        // The panel always opens on Jack, whatever was selected before.
        SelectItem(EHeroType.Jack);

        SelectFirstHero();

        //Build a hand
        ShowHand();
    }

    private void HideHand()
    {
        Destroy(hand);
    }

    private void ShowHand()
    {
        //instantiate hand object
        hand = Instantiate(Resources.Load("Weapons/Hand")) as GameObject;
        // Instantiate is given no parent, so these local values place the hand at the world origin
        // with no rotation.
        hand.transform.localPosition = Vector3.zero;
        hand.transform.localEulerAngles = Vector3.zero;
    }

    private void SelectFirstHero()
    {
    }

    public void SelectItem(EHeroType type)
    {
        HeroInfo info = xmDataReader.GetHeroInfoByName(type, xmGameSettings.HeroDataFileName);
        StoreItemInfo storeInfo = xmStoreDataReader.Instance.m_storeCharacterItemData[type];
    }

    public void UpdateHerosSlider()
    {
    }

    private void InitToCreatHeroList()
    {
    }

    public void InitHeroScorllList()
    {
    }
    

}
