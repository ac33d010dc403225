/*
 * Shows banner ads in an external browser process, either on a timer or on demand. Start
 * initializes ADController and requests one banner; OnFetchCompleted turns the response into
 * Advertisement records stored in AdvertisementRetriever. Each Update polls the controller and
 * counts timers down. When a show is due, it takes an advertisement from the retriever, starts the
 * browser with a JSON config on a new thread, and closes it after the display interval.
 * Visibility, trigger count and mode are static, so every instance shares them and
 * setShowADTrigger needs no instance.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using weltaRex;
using System.Threading;

/// <summary>
/// Settings handed to the browser as its single command-line argument.
/// </summary>
[Serializable]
public class QTWebViewConfig
{
	public string url;
	public float distance;
	public int width;
	public int height;
	public float move;
	public float alpha;
	public int showToolbar;
	public int waitLoad;

	public string getJSON()
	{
		// Double quotes become single quotes so the JSON travels as one argument string. For
		// example, {"width":521} becomes {'width':521}.
		return JsonUtility.ToJson(this).Replace("\"", "'");
	}
}
public class QTBannerUpdater : MonoBehaviour, IFetchADListener
{
	/// <summary>
	/// Seconds to wait before the first automatic show, and again after each show in auto-loop
	/// mode.
	/// </summary>
	public float showAdTimeMargin = 60f;
	/// <summary>
	/// Seconds an advertisement stays up before Update hides it, unless KeepShowingAD is set.
	/// </summary>
	public float showAdTimeInterval = 8f;

	public bool ADFakeData = true;
	public bool ADAutoLoopEditor;

	private float showAdvertisementRemainTime;
	private float showAdvertisementMarginTime;

	private static bool isAdvertisementVisible;

	private static Advertisement currentAdvertisement;
	private static bool ADAutoLoop;

	/// <summary>
	/// Manual show requests. Any positive value asks Update to show once in manual mode, and every
	/// hide sets it back to 0.
	/// </summary>
	private static int ShowADTrigger;
	public bool KeepShowingAD;

	private static string qtBrowserPath;

	void Awake(){
		// The browser executable sits next to the folder holding Application.dataPath. The path is
		// computed once here and reused by both launch and close.
		qtBrowserPath = System.IO.Directory.GetParent(Application.dataPath)+"/SimpleBrowser/SimpleBrowser.exe";
	}

	void OnEnable(){
	}

	private void launchQTBanner(string json){
		string qtPath= qtBrowserPath;
		ADLogger.Instance.D("browser : "+qtPath+" "+json);
		ADLogger.Instance.D("browser : "+qtPath +" "+ json);
		// Starts the browser with the JSON as its argument. The using block releases the process
		// handle at once and does not wait for the browser to exit.
		using (System.Diagnostics.Process.Start (qtPath,json)) { }

	}
	private void closeQTBanner(){
		string qtPath= qtBrowserPath;
		ADLogger.Instance.D("browser path: "+qtPath);
		// Closing works by starting the same executable with the argument close.
		using (System.Diagnostics.Process.Start (qtPath,"close")) { }
	}
	static public void setShowADTrigger(){
		ShowADTrigger++;
	}
	void HideAdvertisement()
	{
		// Closes only when the static flag says something is showing, and clears the trigger so an
		// old request does not reopen the ad.
		if (isAdvertisementVisible) {
			isAdvertisementVisible = false;
			ShowADTrigger = 0;
			closeQTBanner ();
		}
	}
	void ShowAdvertisement()
	{
		
		ADLogger.Instance.I("showAdvertisement");
		QTWebViewConfig webConfig;
		webConfig = new QTWebViewConfig ();
		webConfig.url="http://ads-banner.example/ad1.html";
		webConfig.distance = -0.8f;
		webConfig.width = 521;
		webConfig.height = 170;
		webConfig.move = 0f;
		webConfig.alpha = 0.6f;
		webConfig.showToolbar = 0;
		webConfig.move = -0.35f;
		webConfig.waitLoad = 1;
		ADLogger.Instance.D ("get config in JSON: "+webConfig.getJSON());

			launchQTBanner (webConfig.getJSON());


	}

	void ResetTimer()
	{
		showAdvertisementRemainTime = showAdTimeInterval;
		showAdvertisementMarginTime = showAdTimeMargin;
		ADLogger.Instance.I ("time@2 " + showAdvertisementMarginTime +", "+ showAdvertisementRemainTime);
	}
	/// <summary>
	/// Shortens the first wait by the time already spent since startup, clamped at zero. With a 60
	/// s margin, a call at 5 s leaves 55 s; a call at 70 s leaves 0, so the first show is due at
	/// once.
	/// </summary>
	void ResetTimer( float startTime )
	{
		ResetTimer ();
		showAdvertisementMarginTime -= startTime;
		if (showAdvertisementMarginTime <= 0f) {
			showAdvertisementMarginTime = 0f;
		}
		ADLogger.Instance.I ("time@1 " + showAdvertisementMarginTime +", "+ showAdvertisementRemainTime);
	}

	void Start()
	{
		ADController.Instance.Init("YOUR_APP_ID");  
		ADController.Instance.FetchBanner("YOUR_PLACEMENT_ID", 1, this);  
		ADAutoLoop = ADAutoLoopEditor;

		// Runs on a worker thread and closes the browser only if the static visible flag was left
		// set, for example by an earlier instance.
		Thread HideTask = new Thread (HideAdvertisement);
		HideTask.Start ();

		ResetTimer (Time.realtimeSinceStartup);
	}
	void Update()
	{
		ADController.Instance.Update ();
		// The margin counts down every frame in both modes, though only auto-loop mode reads it.
		showAdvertisementMarginTime -= Time.deltaTime;
		if (ADAutoLoop==false) {
			// Manual mode: a pending trigger with nothing visible starts a show, and the timers
			// are reset so the display interval starts now.
			if(ShowADTrigger>0 && !isAdvertisementVisible){
				ADLogger.Instance.I("get update trigger =  true, visisble = false");

				ResetTimer();

				currentAdvertisement = AdvertisementRetriever.GetInstance().GetAdvertisement(ADFakeData);
				if (currentAdvertisement != null)
				{
					// The flag is set before the thread starts, so the following frames do not
					// start a second show while the process launches off the main thread.
					isAdvertisementVisible = true;
					Thread Show = new Thread (ShowAdvertisement);
					Show.Start ();

				}
				else {
					ADLogger.Instance.W ("+currentAdvertisement is null!");
				}
			}
		}else
		if(isAdvertisementVisible == false)
		{
			// Auto-loop mode: a show starts once the margin has run out. If the retriever has
			// nothing, the timers restart and the next try waits a full margin.
			if ( showAdvertisementMarginTime <= 0f ) {

				currentAdvertisement = AdvertisementRetriever.GetInstance().GetAdvertisement(ADFakeData);
				if (currentAdvertisement != null)
				{

					isAdvertisementVisible = true;
					Thread Show = new Thread (ShowAdvertisement);
					Show.Start ();

				}
				else {
					ADLogger.Instance.W ("-currentAdvertisement is null!");
					ResetTimer();
				}

			}
		}


		if (isAdvertisementVisible == true)
		{
			showAdvertisementRemainTime -= Time.deltaTime;
			// With KeepShowingAD set, the countdown keeps going below zero, so clearing that flag
			// later hides the ad on the next frame.
			if (showAdvertisementRemainTime <= 0f && !KeepShowingAD)
			{
				isAdvertisementVisible = false;
				ShowADTrigger = 0;
				Thread Hide = new Thread (closeQTBanner);
				Hide.Start ();
				// Only auto-loop mode restarts the margin; in manual mode the next show waits for
				// a new trigger.
				if (ADAutoLoop) {
					ResetTimer();
				}
			}

		}
	}
	void OnDestroy()
	{
		// Releases this component's share of the controller reference count, then closes the
		// browser directly.
		ADController.Instance.Deinit();
		closeQTBanner ();
	}
	/// <summary>
	/// Called through ADController when the banner fetch finishes, and only an OK response is
	/// converted. Each ad becomes an Advertisement built from its title, image URL and campaign
	/// URL, with the icon URL passed as the background. The whole array then replaces the
	/// retriever's content, and every step is written to one debug log entry.
	/// </summary>
	public void OnFetchCompleted(ADFetcherResponse response) {  
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();  
		stringBuilder.AppendLine("OnFetchCompleted()");
		stringBuilder.AppendLine("Error:" + response.GetError());
		if (response.GetError() == ADFetcherErrorType.ADFETCHER_ERROR_TYPE_OK)  
		{  
			int count = response.GetADCount();
			stringBuilder.AppendLine("AD count:" + response.GetADCount());
			Advertisement[] ads = new Advertisement[count];

			string title = null ;
			string image= null ;
			string companyURL = null;
			string iconURL= null ;
			string backgroundURL= null ;



			for (int i = 0; i < count; i++)  
			{  
				AD ad = response.GetAD(i);  
				stringBuilder.AppendLine("AD:Title:" + ad.GetTitle());  
				stringBuilder.AppendLine("AD:Subtitle:" + ad.GetSubtitle());  
				stringBuilder.AppendLine("AD:Body:" + ad.GetBody());  
				stringBuilder.AppendLine("AD:CTA:" + ad.GetCTA());  
				stringBuilder.AppendLine("AD:TargetURL:" + ad.GetTargetURL());  

				title = ad.GetTitle();
				// Per-ad values are cleared on each pass so a field missing from this ad does not
				// keep the previous ad's value.
				companyURL = null;
				image = null;
				backgroundURL = null;
				ADCampaign campaign = ad.GetCampaign();  
				if (campaign != null)  
				{  
					stringBuilder.AppendLine("AD:Campaign:ID:" + campaign.GetID());  
					stringBuilder.AppendLine("AD:Campaign:Type:" + campaign.GetType());  
					stringBuilder.AppendLine("AD:Campaign:URL:" + campaign.GetURL());  
					companyURL = campaign.GetURL();
				}  
				else  
				{  
					stringBuilder.AppendLine("AD:Campaign:NULL");  
				}  
				ADImage icon = ad.GetIcon();  
				if (icon != null)  
				{  
					stringBuilder.AppendLine("AD:Icon:Width:" + icon.GetWidth());  
					stringBuilder.AppendLine("AD:Icon:Height:" + icon.GetHeight());  
					stringBuilder.AppendLine("AD:Icon:URL:" + icon.GetURL()); 

					backgroundURL = icon.GetURL();
				}  
				else  
				{  
					stringBuilder.AppendLine("AD:Icon:NULL");  
				}  
				ADImage adImage = ad.GetImage();  
				if (adImage != null)  
				{  
					stringBuilder.AppendLine("AD:Image:Width:" + adImage.GetWidth());  
					stringBuilder.AppendLine("AD:Image:Height:" + adImage.GetHeight());  
					stringBuilder.AppendLine("AD:Image:URL:" + adImage.GetURL());

					image = adImage.GetURL();
				}  
				else  
				{  
					stringBuilder.AppendLine("AD:Image:NULL");  
				}  
				ADVideo video = ad.GetVideo();  
				if (video != null)  
				{  
					stringBuilder.AppendLine("AD:Video:Width:" + video.GetWidth());  
					stringBuilder.AppendLine("AD:Video:Height:" + video.GetHeight());  
					stringBuilder.AppendLine("AD:Video:URL:" + video.GetURL());  
				}  
				else  
				{  
					stringBuilder.AppendLine("AD:Video:NULL");  
				}  
				stringBuilder.AppendLine();
				ads [i] = new Advertisement(title,image,companyURL,iconURL,backgroundURL);
			}  
			AdvertisementRetriever.GetInstance().SetAdvertisement(ads);
		}  
		ADLogger.Instance.D(stringBuilder.ToString());  
	}


}
