/*
 * Connects the game's store to an Android payment bridge and to an HTTP activation service.
 * Purchase methods ask the current Android activity to run NormalPay with a numeric product code,
 * and the matching Success methods raise one event per product so that subscribers can grant the
 * item. The character purchases skip the bridge and raise their success event at once. Three
 * coroutines send a JSON message as a URL-escaped query parameter through WWW, then show a result
 * through xmMessageMenu and open menu page 8. They check a gift code, redeem it along with the
 * device identifier, and register a phone number for an activity.
 */
using System.Collections;
using System.Text;
using UnityEngine;


public class xmStoreSDK : MonoBehaviour
{
    /// <summary>
    /// One parameterless delegate type per product; each one backs one of the events below.
    /// </summary>
    public delegate void BuyChapter2();

    public delegate void BuyChapter3();

    public delegate void BuyChapter4();

    public delegate void BuyCharacter1Success();

    public delegate void BuyCharacter2Success();

    public delegate void BuyCharacter3Success();

    public delegate void BuyCharacter4Success();

    public delegate void BuyCoin1Success();

    public delegate void BuyCoin2Success();

    public delegate void BuyCoin3Success();

    public delegate void BuyCrystal1Success();

    public delegate void BuyCrystal2Success();

    public delegate void BuyCrystal3Success();

    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static xmStoreSDK instance;
    private readonly string checkActiveURL = "http://payment.example/PayMobilePbs/servlet/activeCode/QueryActiveCode";
    private readonly string key = "YOUR_PAYMENT_KEY";
    public string useActiveCode = "http://payment.example/PayMobilePbs/servlet/activeCode/UseActiveCode";
    public string activeSignUpURL = "http://payment.example/PayMobilePbs/servlet/Activity/ActivityRegistration";


    /// <summary>
    /// Each event is raised by its matching Purchase…Success method. Invoking an event with no
    /// subscriber throws NullReferenceException, so handlers must be attached before a success
    /// method runs.
    /// </summary>
    public event BuyCrystal1Success buyCrystal1Success;
    public event BuyCrystal2Success buyCrystal2Success;
    public event BuyCrystal3Success buyCrystal3Success;
    public event BuyCoin1Success buyCoin1Success;
    public event BuyCoin2Success buyCoin2Success;
    public event BuyCoin3Success buyCoin3Success;
    public event BuyCharacter1Success buyCharacter1Success;
    public event BuyCharacter2Success buyCharacter2Success;
    public event BuyCharacter3Success buyCharacter3Success;
    public event BuyCharacter4Success buyCharacter4Success;
    public event BuyChapter2 buyChapter2Success;
    public event BuyChapter3 buyChapter3Success;
    public event BuyChapter4 buyChapter4Success;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;

        }
    }

    public void PurchaseCharacter1()
    {
        // No payment call happens here; the success event fires immediately.
        PurchaseCharacter1Success();
    }

    public void PurchaseCharacter2()
    {
        PurchaseCharacter2Success();
    }

    public void PurchaseCharacter3()
    {
        PurchaseCharacter3Success();
    }

    public void PurchaseCharacter4()
    {
        PurchaseCharacter4Success();
    }

    public void PurchaseChapterSuccess()
    {
        // Dispatches on the chapter chosen before payment; values other than 2, 3 or 4 raise
        // nothing.
        if (xmGameData.toPurchaseChapterid == 2)
        {
            buyChapter2Success();
        }
        else if (xmGameData.toPurchaseChapterid == 3)
        {
            buyChapter3Success();
        }
        else if (xmGameData.toPurchaseChapterid == 4)
        {
            buyChapter4Success();
        }
    }

    public void ToBuyChapter2()
    {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            // Asks the activity to start payment with code 7; the void Call form discards any
            // result.
            jo.Call("NormalPay", 7);
        }
    }

    public void ToBuyChapter3()
    {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("NormalPay", 7);
        }
    }

    public void PurchaseCrystal1()
    {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            // Crystal purchases use codes 4 to 6 and coin purchases use codes 1 to 3, one code per
            // method.
            jo.Call("NormalPay", 4);
        }
    }

    public void PurchaseCrystal2()
    {

        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("NormalPay", 5);
        }

    }

    public void PurchaseCrystal3()
    {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("NormalPay", 6);
        }
    }

    public void PurchaseCoin1()
    {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("NormalPay", 1);
        }
    }

    public void PurchaseCoin2()
    {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("NormalPay", 2);
        }
    }

    public void PurchaseCoin3()
    {

        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("NormalPay", 3);
        }
    }

    public void MoreGame()
    {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            // Asks the activity to run MoreGames; nothing is passed or returned.
            jo.Call("MoreGames");
        }
    }

    public void PurchaseCharacter1Success()
    {
        buyCharacter1Success();
    }

    public void PurchaseCharacter2Success()
    {
        buyCharacter2Success();
    }

    public void PurchaseCharacter3Success()
    {
        buyCharacter3Success();
    }

    public void PurchaseCharacter4Success()
    {
        buyCharacter4Success();
    }

    public void PurchaseCoin1Success()
    {
        buyCoin1Success();
    }

    public void PurchaseCoin2Success()
    {
        buyCoin2Success();
    }

    public void PurchaseCoin3Success()
    {
        buyCoin3Success();
    }

    public void PurchaseCrystal1Success()
    {
        buyCrystal1Success();
    }

    public void PurchaseCrystal2Success()
    {
        buyCrystal2Success();
    }

    public void PurchaseCrystal3Success()
    {
        buyCrystal3Success();
    }

    private static string JsonEscape(string value)
    {
        if (value == null)
        {
            return string.Empty;
        }

        var sb = new StringBuilder();
        foreach (char c in value)
        {
            if (c == '"' || c == '\\')
            {
                sb.Append('\\').Append(c);
            }
            else if (c < ' ')
            {
                sb.AppendFormat("\\u{0:x4}", (int) c);
            }
            else
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

    // to active
    private IEnumerator CheckActiveCode(string activeCode)
    {
        // Example: the code AB12 gives {"codetype":"00","activecode":"AB12"}, which EscapeURL then
        // percent-encodes into the message parameter.
        string data = "{\"codetype\":\"00\",\"activecode\":\"" + JsonEscape(activeCode) + "\"}";
        Debug.Log(data);

        string url = checkActiveURL + "?message=" + WWW.EscapeURL(data);
        Debug.Log(url);

        var www = new WWW(url);

        // Yielding the WWW suspends the coroutine until the request finishes, so isDone is true by
        // the next line.
        yield return www;
        if (www.isDone)
        {
            string callback = www.text;
            Debug.Log(callback);

            // Contains matches "00" anywhere in the reply text, not only in a whole status field.
            if (callback.Contains("00"))
            {
                xmMessageMenu.instance.GotGift();

                // Started by name with the code as its single argument, so redemption runs as a
                // second request after the gift message has been shown.
                StartCoroutine("UseActiveCode", activeCode);
            }
            else
            {
                xmMessageMenu.instance.Error();
            }

            // Page 8 is opened whichever branch ran.
            Menu.instance.OpenPage(8);
        }
    }

    private IEnumerator UseActiveCode(string activeCode)
    {
        // Same message as the check, plus the device unique identifier in the imei field.
        string data = "{\"codetype\":\"00\",\"imei\":\"" + JsonEscape(SystemInfo.deviceUniqueIdentifier) + "\",\"activecode\":\"" + JsonEscape(activeCode) + "\"}";
        string url = useActiveCode + "?message=" + WWW.EscapeURL(data);

        var www = new WWW(url);
        yield return www;
        if (www.isDone)
        {
            string callback = www.text;
            Debug.Log(callback);

            if (callback.Contains("00"))
            {
                xmMessageMenu.instance.GotGift();
            }
            else
            {
                xmMessageMenu.instance.Error();
            }

            Menu.instance.OpenPage(8);
        }
    }

    // to sign up
    private IEnumerator ActiveSignUp(string phoneNum)
    {
        // With no network, status 05 is reported at once and no request is sent.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            xmMessageMenu.instance.SignUpError("05");
            Menu.instance.OpenPage(8);
            yield break;
        }

        // The phone number must be exactly 11 characters long; anything else reports 06.
        if (phoneNum == string.Empty || phoneNum.Length != 11)
        {
            xmMessageMenu.instance.SignUpError("06");
            Menu.instance.OpenPage(8);
            yield break;
        }
        else
        {
            string activityid = "2014041501";
            string data = "{\"activityid\":\"" + activityid + "\",\"activitytype\":\"00\",\"imei\":\"" + JsonEscape(SystemInfo.deviceUniqueIdentifier) + "\",\"phone\":\"" + JsonEscape(phoneNum) + "\"}";
            string url = activeSignUpURL + "?message=" + WWW.EscapeURL(data);

            var www = new WWW(url);

            // These are set before waiting on the request; SignUpSuccess runs only on the success
            // branch.
            Menu.instance.isSigning = true;
            Menu.instance.Btn_Sign.NormalBackgroundColor = new Color(0, 0, 0.4f, 1);

            yield return www;

            if (www.isDone)
            {
                string callback = www.text;

                Debug.Log(callback);
                Debug.Log(callback);

                // The checks run in order, so a reply containing both 00 and 03 takes the success
                // branch. A reply with none of 00, 03, 04 or 99 shows no new message but still
                // opens page 8.
                if (callback.Contains("00"))
                {
                    // Stores 5 under the Signed key in PlayerPrefs before reporting success.
                    PlayerPrefs.SetInt("Signed", 5);
                    xmMessageMenu.instance.SignUpError("00");
                    Menu.instance.SignUpSuccess();
                }
                else if (callback.Contains("03"))
                {
                    xmMessageMenu.instance.SignUpError("03");
                }
                else if (callback.Contains("04") || callback.Contains("99"))
                {
                    xmMessageMenu.instance.SignUpError("04");
                }

                Menu.instance.OpenPage(8);
            }
        }
    }
}
