/*
 * Fills a store item's labels once at Start from arrays indexed by id 1 to 4: the name, the pack
 * size as "x5" and so on, and the price from xmGameData.storeItemsPrice with its currency unit.
 */
using UnityEngine;

public class xmStoreItem : MonoBehaviour
{
    public int id;
    public dfLabel ItemName;
    public dfLabel ItemSellNum;
    public dfLabel ItemStateLabel;
    public dfLabel ButtonStateLabel;
    string[] units = { string.Empty, "金币", "金币", "宝石", "宝石" };
    string[] itemNames = { string.Empty, "加速", "隐身", "糖果", "超人" };
    string[] itemSellNums = { "0", "5", "5", "3", "2" };

    void Start()
    {
        ItemName.Text = itemNames[id];
        ItemSellNum.Text = "x" + itemSellNums[id];
        ItemStateLabel.Text = xmGameData.storeItemsPrice[id].ToString() + units[id];
        ButtonStateLabel.Text = "购买";
    }
}
