/*
 * Runs a screen-fixed banner that shows one Advertisement at a time by switching a CanvasGroup's
 * alpha. OnFetchCompleted turns each fetched banner AD into an Advertisement and stores the list
 * in AdvertisementRetriever. Update later takes the next entry, from that list or from built-in
 * samples when ADFakeData is set, and starts coroutines that download the main image and the logo.
 * A show starts from the static trigger counter, or in auto-loop mode when a showAdTimeMargin
 * countdown runs out. An ad stays up for showAdTimeInterval seconds unless KeepShowingAD is set.
 * Several flags are static and shared by all instances.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Text;
using weltaRex;
using UnityEngine.UI;
using AOT;


public class ADBannerUpdater : MonoBehaviour, IFetchADListener
{
    /// <summary>
    /// Static so the static handlers can read it; only ShowAdvertisement and HideAdvertisement set
    /// it.
    /// </summary>
    private static bool isAdvertisementVisible;

    private CanvasGroup canvasGroup;
    // Text UI
    private Text text_Desctiption;
    private Text text_Logo;
    /// <summary>
    /// Static so the static setShowADTrigger can write the trigger count into it without an
    /// instance.
    /// </summary>
    public static Text text_Time;
    
    // Image Ui
    private RawImage img_Main;
    private RawImage img_Logo;
    private Texture2D mainTexture;
    private Texture2D logoTexture;

    // Float for scheduling time
    public float showAdTimeMargin = 60f;
    /// <summary>
    /// Seconds an ad stays visible. showAdTimeMargin is the wait before an auto-loop ad; ResetTimer
    /// copies both into the countdowns.
    /// </summary>
    public float showAdTimeInterval = 8f;

    /// <summary>
    /// Static and replaced on every show attempt, including with null when no ad is available.
    /// </summary>
    private static Advertisement currentAdvertisement;

    /// <summary>
    /// Counts down only while an ad is visible; reaching 0 hides the ad.
    /// </summary>
    private float showAdvertisementRemainTime;
    /// <summary>
    /// Counts down every frame in both modes, but only the auto-loop branch reads it.
    /// </summary>
    private float showAdvertisementMarginTime;

    // FakeData
    public bool ADFakeData = true;

    private	GameObject banner;

    public bool ADAutoLoopEditor = false;
    /// <summary>
    /// Copied from ADAutoLoopEditor in Start. When false, ads appear only on trigger.
    /// </summary>
    private static bool ADAutoLoop = false; 

    /// <summary>
    /// Counts pending show requests. Any value above 0 starts a show, and HideAdvertisement sets it
    /// back to 0.
    /// </summary>
    private static int ShowADTrigger = 0;

    public bool KeepShowingAD = false;

    public bool QTViewOutEditor = false;
    private static bool QTViewOut = false;

    void OnEnable()
    {
        ADLogger.Instance.I("onEnable");
    }

    private void launchQTWebView(string json)
    {
        string path = Directory.GetParent(Application.dataPath) + "/SimpleBrowser/SimpleBrowser.exe";
        ADLogger.Instance.D("browser path: " + path);
        using (System.Diagnostics.Process.Start(path, json)) { }
    }

    private static void closeQTWebView()
    {
        string path = Directory.GetParent(Application.dataPath) + "/SimpleBrowser/SimpleBrowser.exe";
        ADLogger.Instance.D("browser path: " + path);
        using (System.Diagnostics.Process.Start(path, "close")) { }
    }

    public static void OnSystemMenuKeyOut()
    {
        ADLogger.Instance.I("ADBannerUpdater get System Menu Key out");
        if(QTViewOut == true && isAdvertisementVisible == true)
        {
            string jsonPath = currentAdvertisement.linkUrl;
        }
    }
    public static void OnSystemMenuKeyIn()
    {
        ADLogger.Instance.I("ADBannerUpdater get System Menu Key in");
    }


    public static void setShowADTrigger()
    {
        ShowADTrigger++;
        // The Unity object check skips the display when the time text was not found or has been
        // destroyed; the count is still raised.
        if(text_Time && text_Time.enabled == true)
        {
            text_Time.text = ShowADTrigger.ToString();
        }
    }

    private void HideAdvertisement()
    {
        canvasGroup.alpha = 0f;
        isAdvertisementVisible = false;

        // Clearing the trigger here means requests made while an ad was up are dropped, so a new
        // request is needed for the next show.
        ShowADTrigger = 0;
    }

    private void ShowAdvertisement()
    {
        canvasGroup.alpha = 1f;
        isAdvertisementVisible = true;
    }

    private void ResetTimer()
    {
        showAdvertisementRemainTime = showAdTimeInterval;
		showAdvertisementMarginTime = showAdTimeMargin;
		ADLogger.Instance.I("time@2 "+showAdvertisementMarginTime+", "+showAdvertisementRemainTime);
    }

    private void ResetTimer(float startTime)
    {
        ResetTimer();
        // Subtracts the time already spent since startup from the first wait. Example: a margin of
        // 60 with Start at 15 s leaves 45; at 75 s the result is -15, which is clamped to 0, so
        // the first auto-loop ad shows on the next frame.
        showAdvertisementMarginTime = showAdvertisementMarginTime - startTime;// showAdvertisementMarginTime - (progress duration)
        if(showAdvertisementMarginTime <= 0f)
        {
            showAdvertisementMarginTime = 0f;
        }
        ADLogger.Instance.I("time@1 "+showAdvertisementMarginTime+", "+showAdvertisementRemainTime);
    }

    void Start() {

        ADController.Instance.Init("YOUR_AD_APP_ID");
        ADController.Instance.FetchBanner("YOUR_BANNER_POSITION_ID", 1, this);

        // The editor values are copied into statics here, so the last instance to run Start
        // decides them for all instances.
        ADAutoLoop = ADAutoLoopEditor;
        QTViewOut = QTViewOutEditor;

		// Requires an object with exactly this name in the scene; the UI parts are then looked up
		// among its children.
		banner = GameObject.Find ("ADs_Banner_HMD_Fix");

		ADLogger.Instance.I("Banner name  = "+banner.name);
        
		canvasGroup = banner.GetComponentInChildren<CanvasGroup>();

		Text[] texts = banner.GetComponentsInChildren<Text>();
		ADLogger.Instance.I("Text number "+texts.Length);
		// Child Text components are matched by exact name; if one is missing, its field stays
		// null.
		foreach(Text t in texts)
		{
			ADLogger.Instance.I("Text name = "+t.name);
			if(t.name == "AD_Text_Main")
				text_Desctiption = t;
			if(t.name == "AD_Text_Logo")
				text_Logo = t;
            if(t.name == "AD_Text_Time")
                text_Time = t;
		}

		RawImage[] imgs = banner.GetComponentsInChildren<RawImage>();
		foreach(RawImage i in imgs)
		{
			ADLogger.Instance.I("Image Name = "+i.name);
			if(i.name == "AD_Img_Main")
				img_Main = i;
			if(i.name == "AD_Img_Logo")
				img_Logo = i;
		}

        img_Main = banner.GetComponentInChildren<RawImage>();

        // Starts hidden with the trigger cleared, which discards any setShowADTrigger calls made
        // before Start.
        HideAdvertisement();
        ResetTimer(Time.realtimeSinceStartup);
    }

    void Update() {
        ADController.Instance.Update();
        showAdvertisementMarginTime -= Time.deltaTime;
        if (!ADAutoLoop)
        {
            // The trigger stays above 0 until the ad is hidden, so if no ad is available here, the
            // attempt is repeated on every frame.
            if (ShowADTrigger > 0 && !isAdvertisementVisible)
            {
                ADLogger.Instance.I("get update trigger =  true, visisble = false");
                // Restarts the visible countdown before the ad is shown.
                ResetTimer();
                currentAdvertisement = AdvertisementRetriever.GetInstance().GetAdvertisement(ADFakeData);

                if (currentAdvertisement != null)
                {
                    ShowAdvertisement();
                    StartCoroutine(LoadAdvertisement());
                    StartCoroutine(LoadAdvertisement_Logo());
                }
                else
                {
                    ADLogger.Instance.W("+currentAdvertisement is null!");
                }
            }
        }
        else
        {
            // Auto-loop mode ignores the trigger and shows an ad once the wait has run out.
            if (!isAdvertisementVisible && showAdvertisementMarginTime <= 0f)
            {
                currentAdvertisement = AdvertisementRetriever.GetInstance().GetAdvertisement(ADFakeData);

                if (currentAdvertisement != null)
                {
                    ShowAdvertisement();
                    StartCoroutine(LoadAdvertisement());
                    StartCoroutine(LoadAdvertisement_Logo());
                }
                else
                {
                    ADLogger.Instance.W("-currentAdvertisement is null!");
                    // With no ad available, the wait restarts, so the next try comes
                    // showAdTimeMargin seconds later.
                    ResetTimer();
                }
            }
        }

        if (isAdvertisementVisible)
        {
            showAdvertisementRemainTime -= Time.deltaTime;
            // With KeepShowingAD set, the ad stays up after the countdown ends, and the countdown
            // keeps falling below 0.
            if (showAdvertisementRemainTime <= 0f && KeepShowingAD == false)
            {
                HideAdvertisement();
                // Only auto-loop mode restarts the timers here; trigger mode restarts them when
                // the next trigger arrives.
                if (ADAutoLoop == true)
                {
                    ResetTimer();
                }
            }
        }
    }

    void OnDestroy ()
    {
        ADController.Instance.Deinit();
    }

    IEnumerator LoadAdvertisement()
    {
        // Without an image URL, the image turns transparent and the description keeps its previous
        // text.
        if (currentAdvertisement.imageUrl == null)
        {
            img_Main.color = new Color(1f, 1f, 1f, 0f);
            yield break;
        }
        // The text is cleared and the image hidden during the download, so the previous ad's
        // content is not shown with the new one.
        text_Desctiption.text = null;
        img_Main.color = new Color(1f, 1f, 1f, 0f);
        using (WWW www = new WWW(currentAdvertisement.imageUrl))
        {
            // Copy from WWW to Texture(OK!)
        	Texture2D texture2D = new Texture2D(1, 1);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                ADLogger.Instance.E(www.error + ", " + www.url);
                // On error, the unused texture is freed and the image stays transparent with empty
                // text.
                Destroy(texture2D);
                yield break;
            }

            www.LoadImageIntoTexture(texture2D);
            // The previous texture is destroyed before it is replaced, so only one main texture is
            // kept alive.
            if (mainTexture != null)
                Destroy(mainTexture);
            mainTexture = texture2D;
            img_Main.texture = texture2D;
            img_Main.color = Color.white;

            text_Desctiption.text = currentAdvertisement.text;


        }
    }

    IEnumerator LoadAdvertisement_Logo()
    {
        
        // Both logo parts start disabled and stay that way when there is no logo URL.
        text_Logo.enabled = false;
        img_Logo.enabled = false;
        if (currentAdvertisement.logoUrl == null)
        {
            img_Logo.color = new Color(1f, 1f, 1f, 0f);
            yield break;
        }

        img_Logo.enabled = true;
        text_Logo.enabled = true;
        img_Logo.color = new Color(1f, 1f, 1f, 0f);

        using (WWW www1 = new WWW(currentAdvertisement.logoUrl))
        {
            yield return www1;
            if(!string.IsNullOrEmpty(www1.error))
            {
                ADLogger.Instance.E(www1.error +", "+ www1.url);
                // Only the text is disabled on error; the image stays enabled but fully
                // transparent.
                text_Logo.enabled = false;
                yield break;
            }
            Texture2D texture2D1 = new Texture2D(1, 1);


            // Copy from WWW to Texture(OK!)
            www1.LoadImageIntoTexture(texture2D1);
            // As with the main image, only the latest logo texture is kept.
            if (logoTexture != null)
                Destroy(logoTexture);
            logoTexture = texture2D1;
            img_Logo.texture = texture2D1;
            img_Logo.color = Color.white;
        
            text_Logo.text = currentAdvertisement.logoText;
            
            
        }
    }

    public void OnFetchCompleted(ADFetcherResponse response)
    {
        StringBuilder msg = new StringBuilder();
        msg.AppendLine("OnFetchCompleted()");
        msg.AppendLine("Error:" + response.GetError());
        if (response.GetError() == ADFetcherErrorType.ADFETCHER_ERROR_TYPE_OK)
        {
            int adCount = response.GetADCount();
            msg.AppendLine("AD count:" + response.GetADCount());
            // An adCount of 0 yields an empty array, which GetAdvertisement treats as having no
            // ads.
            Advertisement[] advertisements = new Advertisement[adCount];
            string title = null;
            string image = null;
            string campaign = null;
            string icon = null;
            string cta = null;
            for (int i = 0; i < adCount; i++)
            {
                AD ad = response.GetAD(i);
                msg.AppendLine("AD:Title:" + ad.GetTitle());
                msg.AppendLine("AD:Subtitle:" + ad.GetSubtitle());
                msg.AppendLine("AD:Body:" + ad.GetBody());
                msg.AppendLine("AD:CTA:" + ad.GetCTA());
                msg.AppendLine("AD:TargetURL:" + ad.GetTargetURL());
                title = ad.GetTitle();
                cta = ad.GetCTA();
                // Reset for each AD, so a missing campaign, icon or image is stored as null
                // instead of the previous AD's value.
                image = null;
                campaign = null;
                icon = null;

                ADCampaign ac = ad.GetCampaign();

                if (ac != null)
                {
                    msg.AppendLine("AD:Campaign:ID:" + ac.GetID());
                    msg.AppendLine("AD:Campaign:Type:" + ac.GetType());
                    msg.AppendLine("AD:Campaign:URL:" + ac.GetURL());
                    campaign = ac.GetURL();
                }
                else
                {
                    msg.AppendLine("AD:Campaign:NULL");
                }

                ADImage icon_image = ad.GetIcon();
                if (icon_image != null)
                {
                    msg.AppendLine("AD:Icon:Width:" + icon_image.GetWidth());
                    msg.AppendLine("AD:Icon:Height:" + icon_image.GetHeight());
                    msg.AppendLine("AD:Icon:URL:" + icon_image.GetURL());
                    icon = icon_image.GetURL();
                }
                else
                {
                    msg.AppendLine("AD:Icon:NULL");
                }

                ADImage img = ad.GetImage();
                if (img != null)
                {
                    msg.AppendLine("AD:Image:Width:" + img.GetWidth());
                    msg.AppendLine("AD:Image:Height:" + img.GetHeight());
                    msg.AppendLine("AD:Image:URL:" + img.GetURL());
                    image = img.GetURL();
                }
                else
                {
                    msg.AppendLine("AD:Image:NULL");
                }

                // Video data is only logged; Advertisement has no field for it.
                ADVideo video = ad.GetVideo();
                if (video != null)
                {
                    msg.AppendLine("AD:Video:Width:" + video.GetWidth());
                    msg.AppendLine("AD:Video:Height:" + video.GetHeight());
                    msg.AppendLine("AD:Video:URL:" + video.GetURL());
                }
                else
                {
                    msg.AppendLine("AD:Video:NULL");
                }
                msg.AppendLine();

                // Field mapping: the title becomes the text, the image URL the main image, the
                // campaign URL the link, the CTA the logo text and the icon URL the logo.
                advertisements[i] = new Advertisement(title, image, campaign, cta, icon);

            }

            // Replaces the whole list. On a fetch error this step is skipped and the previous list
            // stays.
            AdvertisementRetriever.GetInstance().SetAdvertisement(advertisements);
        }

        ADLogger.Instance.D(msg.ToString());

    }

}
