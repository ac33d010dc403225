/*
 * Detail view for the selected character in the store. Awake finds the stat sliders, labels, three
 * buttons, max icon and lock widgets among its children by fixed names. It also finds the store
 * panel on the same GameObject. Equipping logs the selected hero type and rebuilds the panel's
 * hero list. The coin shop action opens the crystal shop with a callback that reopens the
 * character store.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Store items, equip items, unlock items, upgrade items
/// </summary>
public class xmStoreCharacterRef : MonoBehaviour
{
    public xmPanelStoreCharacter m_StoreCharacterManager;

    /// <summary>
    /// Names of child objects looked up in Awake; they must match the child names in the hierarchy
    /// for each lookup to find its object.
    /// </summary>
    private const string LABELITEMNAME = "LabelItemName";
    private const string LABELITEMCONTENT = "Introduce";
    private const string LABELITEMLEVEL = "ItemLevel";
    private const string IMGITEMTYPE = "Type";


    private const string BUTTON0NAME = "Btn0";
    private const string BUTTON1NAME = "Btn1";
    private const string BUTTON2NAME = "Btn2";


    private const string SLIDERCHANGETIME = "ChangeTime";
    private const string SLIDERHEALTH = "Health";
    private const string SLIDERSCOREADDITION = "ScoreAddition";
    private const string SLIDERSPEED = "Speed";
    private const string SLIDECOINADDITION = "CoinAddition";

    private const string ICONMAX = "MaxIcon";

    //hero sprite lock
    private const string IMGLOCKNAME = "ImgLock";
    private const string LABELLOCKNAME = "LockText";
    private const string IMGICONNAME = "ImgIcon";

    public xmLabelSlider m_ChangeTimeData;
    public xmLabelSlider m_HealthData;
    public xmLabelSlider m_ScoreAdditionData;
    public xmLabelSlider m_SpeedData;
    public xmLabelSlider m_CoinAdditionData;

    public Text m_ItemName;
    public Text m_ItemLevel;
    public Text m_Btn0Text;
    public Text m_Btn1Text;
    public Text m_Btn2Text;

    public Image m_ItemType;
    public Text m_Introduce;

    public Button m_Btn0;
    public Button m_Btn1;
    public Button m_Btn2;

    public Image m_MaxIcon;
   

    //unlocked
    public Image m_IconImg;
    public Text m_LockText;
    public Image m_LockImg;

    public xmBtnImg2Text m_MainWeaponSelectContainer;
    public xmBtnImg2Text m_SecondWeaponSelectContainer;

    public StoreItemInfo m_CurrentSelectItem;
    public HeroInfo m_CurrentSelectItemInfo;

    private const float maxChangeTimeValue = 30f;
    private const float maxSpeedValue = 2f;
    private const float maxHealthVlaue = 200f;
    private const float maxScoreAdditionValue = 10f;
    private const float maxCoinAdditionValue = 10f;

    #region Private Methods
    private void Awake()
    {
        // Each assignment overwrites whatever was set in the Inspector, so these fields are filled
        // from the hierarchy by name.
        m_ChangeTimeData = transform.GetChildComponent<xmLabelSlider>(SLIDERCHANGETIME);
        m_SpeedData = transform.GetChildComponent<xmLabelSlider>(SLIDERSPEED);
        m_HealthData = transform.GetChildComponent<xmLabelSlider>(SLIDERHEALTH);
        m_ScoreAdditionData = transform.GetChildComponent<xmLabelSlider>(SLIDERSCOREADDITION);
        m_CoinAdditionData = transform.GetChildComponent<xmLabelSlider>(SLIDECOINADDITION);

        m_ItemName = transform.GetChildComponent<Text>(LABELITEMNAME);
        m_ItemLevel = transform.GetChildComponent<Text>(LABELITEMLEVEL);
        m_ItemType = transform.GetChildComponent<Image>(IMGITEMTYPE);
        m_Introduce = transform.GetChildComponent<Text>(LABELITEMCONTENT);

        m_Btn0 = transform.GetChildComponent<Button>(BUTTON0NAME);
        // Button labels are looked up under each button's own transform, and Btn0's label has a
        // different child name than the other two.
        m_Btn0Text = m_Btn0.transform.GetChildComponent<Text>("LabelPrice");
        m_Btn1 = transform.GetChildComponent<Button>(BUTTON1NAME);
        m_Btn1Text = m_Btn1.transform.GetChildComponent<Text>("Text");
        m_Btn2 = transform.GetChildComponent<Button>(BUTTON2NAME);
        m_Btn2Text = m_Btn2.transform.GetChildComponent<Text>("Text");


        m_MaxIcon = transform.GetChildComponent<Image>(ICONMAX);

        // GetComponent searches only this GameObject, so the character store panel must sit on the
        // same object for EquipItem to reach it.
        m_StoreCharacterManager = GetComponent<xmPanelStoreCharacter>();

        m_IconImg = transform.GetChildComponent<Image>(IMGICONNAME);
        m_LockImg = transform.GetChildComponent<Image>(IMGLOCKNAME);
        m_LockText = transform.GetChildComponent<Text>(LABELLOCKNAME);

    }  
    #endregion

    #region Public Methods
    private void Init()
    {

    }

    /// <summary>
    /// Equip new weapon options
    /// </summary>
    private void EquipItem()
    {    
        // m_CurrentSelectItemInfo must be set before this runs; Awake does not assign it.
        Debug.Log(m_CurrentSelectItemInfo.m_HeroType);
        
        m_StoreCharacterManager.InitHeroScorllList();
    }

    /// <summary>
    /// Buy the item => not buy this time
    /// </summary>
    private void BuyItem()
    {
        Debug.Log("Buy item");
    }

    /// <summary>
    /// Open shop page
    /// </summary>
    public void ToCoinShopAction()
    {
        // ToCharacterShop is handed over as the action for the crystal shop page; when invoked, it
        // reopens the character store page with no action.
        xmMenu.instance.OpenPage(MENUTYPE.ShopCrystal, ToCharacterShop);
    }

    private void ToCharacterShop()
    {
        xmMenu.instance.OpenPage(MENUTYPE.StoreCharacter, null);
    }

    /// <summary>
    /// Upgrade the item
    /// </summary>
    private void UpgradeItem()
    {
    }

    #endregion
}
