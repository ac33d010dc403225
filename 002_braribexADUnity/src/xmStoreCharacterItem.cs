/*
 * One character card in the store. Start fills the name and description from arrays indexed by id
 * (1 to 5, with slot 0 blank). UpdateContent sets the text from xmGameData.rolesPlayerHave[id]: 0
 * shows the price and an unlock button, 5 means owned with a use button, and 7 means in use. Any
 * other value leaves the card unchanged. Update refreshes it every 0.2 seconds, but only while the
 * store page is shown.
 */
using UnityEngine;

public class xmStoreCharacterItem : MonoBehaviour
{
    public int id;
    public dfLabel ItemName;
    public dfLabel ItemInfor;
    public dfLabel ItemStateLabel;
    public dfLabel ButtonStateLabel;
    public dfSprite ItemBg;
    public dfSprite LockBg;
    public dfSprite CharacterIcon;
    float time;
    float gapTime = 0.2f;
    string[] itemNames = { string.Empty,"麦咭", "天天", "亮长今", "石头", "老郭" };
    /// <summary>
    /// Prices pair with the units below, so locked id 2 shows "888" followed by its unit. Id 1 has
    /// an empty price and unit.
    /// </summary>
    string[] itemPrice = { "0", string.Empty, "888", "188", "888", "188" };
    string[] itemPriceUnit = { "0", string.Empty, "金币", "宝石", "金币", "宝石" };
    string[] itemInfor = { string.Empty, "疯狂的麦咭", "不容易被敌人发现", "和科学家是好朋友", "移动速度增加20%", "不会掉进淤泥" };

    string danwei = string.Empty;
    void Start()
    {
        ItemName.Text = itemNames[id];
        ItemInfor.Text = itemInfor[id];
        UpdateContent();
        time = Time.time;
    }

    void UpdateContent()
    {
        if (xmGameData.rolesPlayerHave[id] == 0)
        {
            ItemStateLabel.Text = itemPrice[id] + itemPriceUnit[id];
            ButtonStateLabel.Text = "解锁";
            LockBg.IsVisible = true;
            ItemBg.Color = new Color(0.9f, 0.9f, 0.9f, 1f);
        }
        else if (xmGameData.rolesPlayerHave[id] == 5)
        {
            ItemStateLabel.Text = "已解锁";
            ButtonStateLabel.Text = "使用";
            ItemBg.Color = Color.white;
            LockBg.IsVisible = false;
        }
        else if (xmGameData.rolesPlayerHave[id] == 7)
        {
            ItemStateLabel.Text = "已解锁";
            ButtonStateLabel.Text = "使用中";
            ItemBg.Color = Color.white;
            LockBg.IsVisible = false;
        }
    }
    void Update()
    {
        // In the menu scene the store panel's visibility decides. Elsewhere, gameUIPanel[5] must
        // evaluate true. If neither instance exists, the card keeps refreshing.
        if (Menu.instance != null)
        {
            if (Menu.instance.menuPanels[(int)Menu.MenuPageType.GetItem].IsVisible == false)
            {
                return;
            }
        }
        else if (xmGameUI.instance != null && !xmGameUI.instance.gameUIPanel[5])
        {
            return;
        }
        if (Time.time > time + gapTime)
        {

            time = Time.time;
            UpdateContent();
        }

    }
}
