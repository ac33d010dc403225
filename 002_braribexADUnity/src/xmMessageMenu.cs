/*
 * Singleton message dialog that fills its title and content labels for a redeemed gift code, an
 * invalid code, or a sign-up result code.
 */
using UnityEngine;

public class xmMessageMenu : MonoBehaviour
{
    public static xmMessageMenu instance;
    public dfLabel titleLabel;
    public dfLabel contentLabel;
    public string code = string.Empty;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    //if GetPresent
    public void GotGift()
    {
        titleLabel.Text = "恭喜,激活成功！";
        contentLabel.Text = "你将获得1000金币              5个加速道具,5 个隐身道具";
        // currentCoins is stored as a string, so it is parsed, increased by 1000 and written back.
        // Both item counts then rise by 5 before the data is saved.
        xmGameData.currentCoins = (int.Parse(xmGameData.currentCoins) + 1000).ToString();
        xmGameData.gameItem1Num += 5;
        xmGameData.gameItem2Num += 5;
        xmGameData.SaveLevelData();
    }
    public void Error()
    {
        titleLabel.Text = "激活码错误！";
        contentLabel.Text = "激活码不存在或已被使用";
    }
    public void SignUpError(string id)
    {
        // Keeps the last result id. "00" shows the success text, "05" a network message and "06" a
        // phone-number prompt; every other id shows the generic failure text.
        code = id;
        if (id == "00")
        {
            titleLabel.Text = "提示";
            contentLabel.Text = "报名成功";
        }
        else if (id == "03")
        {
            titleLabel.Text = "提示";
            contentLabel.Text = "抱歉,报名失败！";
        }
        else if (id == "04")
        {
            titleLabel.Text = "提示";
            contentLabel.Text = "抱歉,报名失败！";
        }
        else if (id == "05")
        {
            titleLabel.Text = "提示";
            contentLabel.Text = "无法连接网络！";
        }
        else if (id == "06")
        {
            titleLabel.Text = "提示";
            contentLabel.Text = "输入正确的手机号才能报名哦～";
        }
        else
        {
            titleLabel.Text = "提示";
            contentLabel.Text = "抱歉,报名失败！";
        }
    }
}
