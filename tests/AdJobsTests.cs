// Ad jobs A4..A13 through 001's own components in scenes, with the Java side stand-in serving
// example/ads.json (or an inventory written by the test); trackers are read from the service's log lines.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using weltaRex;
using Xunit;

public class AdJobsTests : IDisposable
{
	static string Start()
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadAssemblies();
		Host.ResourceDirs.Add(Repo.File("001_weltaRex/Resources"));
		Environment.SetEnvironmentVariable("AD_INVENTORY", Repo.File("example/ads.json"));
		Host.ScenesDir = Path.Combine(Path.GetTempPath(), "adjobs-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Host.ScenesDir);
		return Host.ScenesDir;
	}

	// the scene ends as at a scene change (OnDestroy: the components release the service and their registries);
	// the ad service singleton outlives Host.Reset, so every test leaves it released, as at program start
	public void Dispose()
	{
		Host.LoadSceneText("End", "");
		Directory.Delete(Host.ScenesDir, true);
	}

	static void Scene(string name, string text) { File.WriteAllText(Path.Combine(Host.ScenesDir, name + ".scene"), text); }

	static bool RunUntil(Func<bool> done, int frames)
	{
		for (int n = 0; n < frames; n++)
		{
			if (done()) return true;
			Host.Frame();
		}
		return done();
	}

	static int Fired(string tracker) { return Host.Output.Count(l => l.Contains("[Tracker] fire ") && l.Contains(" " + tracker + " (")); }

	const string Camera = "object MainCamera tag=MainCamera\n  + Camera\n";

	// the video screen of a video ad, as in example/Loading.scene
	const string VideoScreen =
		"object VideoScreen pos=0,0,5\n" +
		"  + Canvas\n" +
		"  + CanvasGroup alpha=0\n" +
		"  + weltaRex.VideoScreenCanvas canvas=@VideoScreen progressImage=@VideoScreen/Progress currentTimeText=@VideoScreen/CurrentTime totalTimeText=@VideoScreen/TotalTime skipADButton=@VideoScreen/SkipButton thisIsAD=@VideoScreen/ThisIsAD videoQuad=@VideoScreen/VideoQuad\n" +
		"object VideoScreen/Progress\n  + UnityEngine.UI.Image\n" +
		"object VideoScreen/CurrentTime\n  + UnityEngine.UI.Text\n" +
		"object VideoScreen/TotalTime\n  + UnityEngine.UI.Text\n" +
		"object VideoScreen/SkipButton\n  + UnityEngine.UI.Image\n  + UnityEngine.UI.Button\n" +
		"object VideoScreen/ThisIsAD\n  + CanvasGroup alpha=1\n  + UnityEngine.UI.Text\n" +
		"object VideoScreen/VideoQuad scale=16,9,1\n  + MeshFilter\n  + MeshRenderer\n  + weltaRex.VideoTexture associatedMeshRenders=[@VideoScreen/VideoQuad]\n" +
		"object VideoScreen/VideoQuad/VisionTracking\n  + weltaRex.VideoVisionTrackingBase MainCamera=@MainCamera\n" +
		"object VideoScreen/VideoQuad/VisionTracking/Cube\n  + weltaRex.VisionCubeTracking\n";

	// A4: a click on the in-scene image goes to the expand-ad scene, which plays the clicked image's child video
	// ad and then activates NextSceneName.
	[Fact]
	public void A4_ExpandADInSceneClickPlaysTheChildAdThenTheNextScene()
	{
		Start();
		Scene("ExpandADScene", Camera + VideoScreen +
			"object Sphere\n  + MeshRenderer\n  + weltaRex.VideoTexture360 associatedMeshRenders=[@Sphere]\n" +
			"object Controller\n  + weltaRex.ExpandADSceneController videoScreenCanvas=@VideoScreen videoTexture=@VideoScreen/VideoQuad videoVisionTracking=@VideoScreen/VideoQuad/VisionTracking videoTexture360=@Sphere loadingComponents=[] loadingComponents360=[] loadingComponents3DModel=[]\n");
		Host.LoadSceneText("Game", Camera +
			"object Expand pos=0,0,5\n  + weltaRex.ExpandADInSceneUpdater AD_ID=\"test\" Position_ID=\"POS_EXPANDADINSCENE\" NextSceneName=\"Next\"\n" +
			"object Expand/Image\n  + MeshFilter\n  + MeshRenderer\n");
		var updater = Host.FindPath("Expand").GetComponent<ExpandADInSceneUpdater>();
		var image = Host.FindPath("Expand/Image").GetComponent<MeshRenderer>();

		Host.Run(1);
		Assert.True(RunUntil(() => image.enabled, 60));
		Assert.Equal(1, Fired("impressionStarted"));
		updater.Click();
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "ExpandADScene", 30));

		var video = Host.FindPath("VideoScreen/VideoQuad").GetComponent<VideoTexture>();
		Assert.True(RunUntil(() => video.IsVideoStart(), 60));
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Next", 300));
		Assert.Equal(1, Fired("videoStarted"));
	}

	// A4 on GearVR: ExpandADSceneController_GearVR plays a 360 child ad on the video sphere, with the base scene's
	// renderers and colliders hidden while it shows, then activates NextSceneName when the video ends.
	[Fact]
	public void A4_GearVRExpandADScenePlays360AdWithTheSceneHiddenThenTheNextScene()
	{
		Start();
		var listener = new Listener();
		ADController.Instance.Init("test");
		ADController.Instance.Fetch360Video("POS_360VIDEO", 1, listener);
		ADController.Instance.Update();
		ADController.Instance.Deinit();
		ExpandADSceneController.Setup(listener.AD, "Next");
		Host.LoadSceneText("ExpandADScene_gearvr", Camera +
			"object Controller\n  + weltaRex.ExpandADSceneController_GearVR videoTexture=@Screen videoTexture360=@Sphere controllerCanvas=@Controls thisIsAD=@ThisIsAD baseSceneObject=@Base sceneObjectColliders=[@Base/Box] loadingComponents=[] loadingComponents360=[] loadingComponents3DModel=[]\n" +
			"object Screen\n  + MeshRenderer\n  + weltaRex.VideoTexture\nobject Sphere\n  + MeshRenderer\n  + weltaRex.VideoTexture360 associatedMeshRenders=[@Sphere]\n" +
			"object ThisIsAD\n  + CanvasGroup\nobject Base/Box pos=0,0,3\n  + MeshRenderer\n  + BoxCollider\n" +
			"object Controls\n  + CanvasGroup\n  + weltaRex.ControllerCanvas leftPanel=@Controls canvas=@Controls rightPanel=@Controls/Right\n  + weltaRex.DummyControllerLeftPanel\n" +
			"object Controls/Right\n  + weltaRex.ControllerRightPanel videoProgressImage=@Controls/Right/Progress videoCurrentTimeText=@Controls/Right/Time videoTotalTimeText=@Controls/Right/Total addFavoriteButton=@Controls/Right/Favorite skipADButton=@Controls/Right/Skip skipADAfterTimeText=@Controls/Right/After skipADNowText=@Controls/Right/Now\n" +
			"object Controls/Right/Progress\n  + RectTransform\n  + UnityEngine.UI.Image\nobject Controls/Right/Time\n  + UnityEngine.UI.Text\nobject Controls/Right/Total\n  + UnityEngine.UI.Text\n" +
			"object Controls/Right/Favorite\n  + UnityEngine.UI.Button\nobject Controls/Right/Skip\n  + UnityEngine.UI.Button\nobject Controls/Right/After\n  + UnityEngine.UI.Text text=\"Skip in 5\"\nobject Controls/Right/Now\n  + UnityEngine.UI.Text\n");
		var box = Host.FindPath("Base/Box");

		Assert.True(RunUntil(() => !box.GetComponent<BoxCollider>().enabled, 150));
		Assert.False(box.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(1, Fired("videoStarted"));
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Next", 240));
		Assert.Equal(1, Fired("videoCompleted"));
	}

	// A5: a focused in-app ad fires its click tracker once, plays its child video in the "Focused" state and
	// shows the image again when unfocused, with the video paused (its time stays put).
	[Fact]
	public void A5_ExpandADInAppFocusPlaysTheVideoAndUnfocusPausesIt()
	{
		Start();
		Host.LoadSceneText("Game", Camera +
			"object InApp pos=0,0,5\n" +
			"  + Animator defaultState=\"Idle\" transitions=[\"isFocused=true>Focused\";\"isFocused=false>Idle\"]\n" +
			"  + weltaRex.ExpandADInAppUpdater AD_ID=\"test\" Position_ID=\"POS_EXPANDADINAPP\"\n" +
			"object InApp/Image\n  + MeshRenderer\n" +
			"object InApp/Video\n  + MeshRenderer\n  + weltaRex.VideoTexture associatedMeshRenders=[@InApp/Video]\n" +
			"object InApp/Video/Quad\n  + weltaRex.VideoVisionTrackingBase MainCamera=@MainCamera\n" +
			"object InApp/Video/Quad/Cube\n  + weltaRex.VisionCubeTracking\n");
		var updater = Host.FindPath("InApp").GetComponent<ExpandADInAppUpdater>();
		var image = Host.FindPath("InApp/Image").GetComponent<MeshRenderer>();
		var screen = Host.FindPath("InApp/Video").GetComponent<MeshRenderer>();
		var video = Host.FindPath("InApp/Video").GetComponent<VideoTexture>();
		bool loaded = false;
		updater.ADLoaded += () => loaded = true;

		Host.Run(1);
		Assert.False(image.enabled || screen.enabled);
		Assert.True(RunUntil(() => loaded, 60));
		Assert.True(image.enabled);
		Assert.False(video.IsVideoStart());

		updater.Focus();
		Assert.True(RunUntil(() => video.IsVideoStart(), 30));
		Assert.True(screen.enabled);
		Assert.False(image.enabled);
		updater.Unfocus();
		Assert.True(image.enabled);
		Assert.False(screen.enabled);
		long pausedAt = video.GetVideoCurrentTime();
		Host.Run(30);
		Assert.Equal(pausedAt, video.GetVideoCurrentTime());
		updater.Focus();
		Assert.Equal(1, Fired("click"));
	}

	// A6: an image placement and a 3D placement show their image, fire impression started, and impression
	// completed once seen for the service's placement time (2 s) of unbroken view; placements left without their
	// IDs do not release the ad service at a scene change, so the next scene's placement shows its image.
	[Fact]
	public void A6_PlacementsShowTheirImageAndCompleteTheImpressionAfterTheViewTime()
	{
		Start();
		Scene("Next", Camera + "object Placement pos=0,0,5 scale=4,3,1\n  + MeshFilter\n  + MeshRenderer\n  + ADPlacementUpdater AD_ID=\"test\" Position_ID=\"POS_PLACEMENT\"\n");
		Host.LoadSceneText("Game", Camera +
			"object Placement pos=-2,0,5 scale=4,3,1\n  + MeshFilter\n  + MeshRenderer\n" +
			"  + ADPlacementUpdater AD_ID=\"test\" Position_ID=\"POS_PLACEMENT\" MainCamera=@MainCamera\n" +
			"object Placement3D pos=2,0,5 scale=4,3,1\n  + MeshFilter\n  + MeshRenderer\n" +
			"  + AD3DPlacementUpdater AD_ID=\"test\" Position_ID=\"POS_3DPLACEMENT\" MainCamera=@MainCamera\n" +
			"object Unset\n  + MeshFilter\n  + MeshRenderer\n  + ADPlacementUpdater\nobject Unset3D\n  + MeshFilter\n  + MeshRenderer\n  + AD3DPlacementUpdater\n");
		var placement = Host.FindPath("Placement").GetComponent<MeshRenderer>();
		var placement3D = Host.FindPath("Placement3D").GetComponent<MeshRenderer>();

		Host.Run(1);
		Assert.False(placement.enabled);
		Assert.True(RunUntil(() => placement.enabled && placement3D.enabled, 30));
		Assert.Equal("ad_image.png", placement.material.mainTexture.name);
		Assert.Equal("ad_image.png", placement3D.material.GetTexture("_EmissionMap").name);
		Assert.Equal(2, Fired("impressionStarted"));
		Host.Run(100);
		Assert.Equal(0, Fired("impressionCompleted"));

		// a glance away after 1.7 s restarts the 2 s
		var camera = GameObject.Find("MainCamera").transform;
		camera.rotation = Quaternion.Euler(0f, 90f, 0f);
		Host.Run(3);
		camera.rotation = Quaternion.identity;
		Host.Run(100);
		Assert.Equal(0, Fired("impressionCompleted"));
		Host.Run(30);
		Assert.Equal(2, Fired("impressionCompleted"));

		SceneManager.LoadScene("Next");
		Host.Run(2);
		var next = Host.FindPath("Placement").GetComponent<MeshRenderer>();
		Assert.False(next.enabled);
		Assert.True(RunUntil(() => next.enabled, 30));
		Assert.Equal(3, Fired("impressionStarted"));
	}

	// A7: a video placement shows its cover; seen 35 degrees off (outside the service's 30 degree track angle), or
	// from too far (under the track ratio), it stays on the cover; seen straight on, it plays the video after the
	// placement time (2 s) of unbroken view, not before, with its sound on only while looked at, fires its started,
	// percentage and completed trackers, then fetches the next ad.
	[Fact]
	public void A7_VideoPlacementPlaysAfterTheImpressionAndRefetchesAtTheEnd()
	{
		Start();
		Host.LoadSceneText("Game", Camera +
			"object Video pos=0,0,3\n  + weltaRex.VideoPlacementUpdater AD_ID=\"test\" Position_ID=\"POS_VIDEO\"\n" +
			"object Video/Cover\n  + MeshRenderer\n" +
			"object Video/Screen\n  + MeshRenderer\n" +
			"object Video/Screen/Quad\n  + weltaRex.VideoVisionTrackingBase MainCamera=@MainCamera\n" +
			"object Video/Screen/Quad/Cube\n  + weltaRex.VisionCubeTracking\n");
		var cover = Host.FindPath("Video/Cover").GetComponent<MeshRenderer>();
		var screen = Host.FindPath("Video/Screen").GetComponent<MeshRenderer>();
		var camera = GameObject.Find("MainCamera").transform;
		camera.rotation = Quaternion.Euler(0f, 35f, 0f);

		Host.Run(1);
		Assert.True(RunUntil(() => cover.enabled, 60));
		Assert.False(screen.enabled);
		Assert.Equal(1, Fired("impressionStarted"));
		Host.Run(240);
		Assert.Equal(0, Fired("impressionCompleted"));
		Assert.False(screen.enabled);

		// straight on from 10 m the placement is too small a share of the view
		camera.rotation = Quaternion.identity;
		camera.position = new Vector3(0f, 0f, -7f);
		Host.Run(150);
		Assert.Equal(0, Fired("impressionCompleted"));

		// from near, a glance away after 1.7 s restarts the 2 s
		camera.position = Vector3.zero;
		Host.Run(100);
		camera.rotation = Quaternion.Euler(0f, 35f, 0f);
		Host.Run(3);
		camera.rotation = Quaternion.identity;
		Host.Run(100);
		Assert.Equal(0, Fired("impressionCompleted"));
		Assert.False(screen.enabled);
		Assert.True(RunUntil(() => screen.enabled, 50));
		Assert.False(cover.enabled);
		Assert.Equal(1, Fired("impressionCompleted"));

		// its sound plays while looked at (from 3 m, 81%), and is off while looked away
		Func<string> volume = () => Host.Output.Last(l => l.Contains("SetVideoVolume"));
		Host.Run(12);
		Assert.EndsWith("SetVideoVolume 81", volume());
		camera.rotation = Quaternion.Euler(0f, 35f, 0f);
		Host.Run(12);
		Assert.EndsWith("SetVideoVolume 0", volume());
		camera.rotation = Quaternion.identity;
		Assert.True(RunUntil(() => Fired("videoCompleted") == 1, 700));
		Assert.Equal(1, Fired("videoPercentage 50%"));
		Host.Run(10);
		Assert.Equal(2, Host.Output.Count(l => l.Contains("fetch VIDEO(POS_VIDEO, 1)")));
	}

	// an end-game sprite of the A8 scene, with 002's gaze trigger
	static string EndGameSprite(string name)
	{
		string p = "EndGame/Sprites/" + name;
		return "object " + p + "\n  + Canvas\n  + Animator\n  + VRInteractiveItem\n" +
			"  + weltaRex.EndGameSprite focusAnimator=@" + p + " titleText=@" + p + "/Title priceText=@" + p + "/Price rawImage=@" + p + "/Image videoLoadingAnimator=@" + p + " starImage=@" + p + "/Stars tagButton=@" + p + "/Tag videoVisionTracking=@" + p + "/Tracking\n" +
			"  + braribexADUnity.EndGameSpriteEventTrigger endGameSprite=@" + p + " interactiveItem=@" + p + " interactiveItemVideoScaleButton=@" + p + "/Scale\n" +
			"object " + p + "/Title\n  + UnityEngine.UI.Text\nobject " + p + "/Price\n  + UnityEngine.UI.Text\nobject " + p + "/Image\n  + UnityEngine.UI.RawImage\nobject " + p + "/Stars\n  + UnityEngine.UI.Image\n" +
			"object " + p + "/Tag\n  + UnityEngine.UI.Image\n  + UnityEngine.UI.Button\nobject " + p + "/Scale\n  + VRInteractiveItem\nobject " + p + "/Tracking\n  + weltaRex.VideoVisionTrackingBase MainCamera=@MainCamera\n";
	}

	// A8: the end-game screen fetches three ads for its three sprites; a gaze on a sprite plays its video, its scale
	// button shows the video screen, where the close button (002's EndGameCloseButtonEventTrigger) reads "Back" and
	// returns to the sprites ("Close"); the video's end fires its completed tracker; there, or while the ads are
	// still awaited, it activates the preloaded next scene, or quits without one.
	[Fact]
	public void A8_EndGameShowsThreeSpritesPlaysTheGazedVideoAndClosesToTheNextScene()
	{
		Start();
		string scene = Camera +
			"object Config\n  + weltaRex.EndGameConfig AD_ID=\"test\" Position_ID=\"POS_ENDGAME\" NextSceneName=\"Next\"\n" +
			"object EndGame\n  + weltaRex.EndGameController spriteController=@EndGame/Sprites videoScreen=@EndGame/Screen backButtonText=@EndGame/Close sceneObject=@EndGame\n" +
			"object EndGame/Close\n  + UnityEngine.UI.Text\n  + weltaRex.ADLocalizedText\n  + VRInteractiveItem\n  + braribexADUnity.EndGameCloseButtonEventTrigger endGameController=@EndGame\n" +
			"object EndGame/Sprites\n  + weltaRex.EndGameSpriteController canvases=[@EndGame/Sprites/Left;@EndGame/Sprites/Middle;@EndGame/Sprites/Right] leftSprite=@EndGame/Sprites/Left middleSprite=@EndGame/Sprites/Middle rightSprite=@EndGame/Sprites/Right\n" +
			EndGameSprite("Left") + EndGameSprite("Middle") + EndGameSprite("Right") +
			"object EndGame/Screen\n  + Canvas\n  + Animator\n  + weltaRex.EndGameVideoScreen canvases=[@EndGame/Screen] rawImage=@EndGame/Screen/Video progressImage=@EndGame/Screen/Progress currentTimeText=@EndGame/Screen/Time totalTimeText=@EndGame/Screen/Total gameTitleText=@EndGame/Screen/Title videoLoadingAnimator=@EndGame/Screen tagButton=@EndGame/Screen/Tag videoVisionTracking=@EndGame/Screen/Tracking\n" +
			"object EndGame/Screen/Video\n  + UnityEngine.UI.RawImage\nobject EndGame/Screen/Progress\n  + UnityEngine.UI.Image\nobject EndGame/Screen/Time\n  + UnityEngine.UI.Text\nobject EndGame/Screen/Total\n  + UnityEngine.UI.Text\nobject EndGame/Screen/Title\n  + UnityEngine.UI.Text\n" +
			"object EndGame/Screen/Tag\n  + UnityEngine.UI.Image\n  + UnityEngine.UI.Button\nobject EndGame/Screen/Tracking\n  + weltaRex.VideoVisionTrackingBase MainCamera=@MainCamera\n";
		Host.LoadSceneText("EndGame", scene);
		Func<string, EndGameSprite> sprite = name => Host.FindPath("EndGame/Sprites/" + name).GetComponent<EndGameSprite>();
		var middle = Host.FindPath("EndGame/Sprites/Middle").GetComponent<Canvas>();

		Host.Run(1);
		Assert.False(middle.enabled);
		Assert.True(RunUntil(() => middle.enabled, 60));
		Assert.Equal("End game one", sprite("Left").titleText.text);
		Assert.Equal("End game three", sprite("Right").titleText.text);
		Assert.Equal("Close", Host.FindPath("EndGame/Close").GetComponent<UnityEngine.UI.Text>().text);

		InputFile.Do("gaze", new[] { "EndGame/Sprites/Middle", "over" });
		Assert.True(RunUntil(() => Fired("videoStarted") == 1, 60));
		Assert.Contains(Host.Output, l => l.Contains("[Tracker] fire End game two videoStarted"));

		// the video scale button enlarges the video; there the close button reads "Back" and goes back to the sprites
		var close = Host.FindPath("EndGame/Close").GetComponent<UnityEngine.UI.Text>();
		var screen = Host.FindPath("EndGame/Screen").GetComponent<Canvas>();
		InputFile.Do("click", new[] { "EndGame/Sprites/Middle/Scale" });
		Host.Run(1);
		Assert.True(screen.enabled);
		Assert.False(middle.enabled);
		Assert.Equal("Back", close.text);
		InputFile.Do("click", new[] { "EndGame/Close" });
		Host.Run(10);
		Assert.False(screen.enabled);
		Assert.True(middle.enabled);
		Assert.Equal("Close", close.text);
		Assert.Equal("EndGame", SceneManager.GetActiveScene().name);

		// the gazed video (3 s) plays to its end, where its completed tracker's request goes out with the watch time
		Assert.True(RunUntil(() => Host.Output.Exists(l => l.Contains("GET http://localhost:8765/t/videoCompleted?watch_time=3&")), 200));

		InputFile.Do("click", new[] { "EndGame/Close" });
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Next", 10));

		// while it still waits for its ads (here the fetch finds none), the close button goes to the next scene as well
		Host.LoadSceneText("EndGame", scene.Replace("POS_ENDGAME", "POS_NOTHING"));
		Host.Run(10);
		InputFile.Do("click", new[] { "EndGame/Close" });
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Next", 10));

		Host.LoadSceneText("EndGame", scene.Replace("NextSceneName=\"Next\"", "NextSceneName=\"\""));
		Host.Run(10);
		InputFile.Do("click", new[] { "EndGame/Close" });
		Assert.True(Host.QuitRequested);
	}

	// A9: the banner HUD shows the fetched banner (AdvertisementRetriever) on its auto loop; the QT banner starts
	// the external browser (stubs/SimpleBrowser, beside the data folder) with its page, then closes it.
	[Fact]
	public void A9_BannerShowsTheFetchedAdAndTheQTBannerStartsTheBrowser()
	{
		string dir = Start();
		string inventory = Path.Combine(dir, "ads.json");
		File.WriteAllText(inventory, "{\"ads\":[{\"type\":\"BANNER\",\"position\":\"YOUR_BANNER_POSITION_ID\",\"title\":\"Lunch time\",\"cta\":\"Order\"," +
			"\"image\":{\"url\":\"file://" + Repo.File("example/media/ad_image.png") + "\"},\"icon\":{\"url\":\"file://" + Repo.File("example/media/ad_icon.png") + "\"}}]}");
		Environment.SetEnvironmentVariable("AD_INVENTORY", inventory);
		string browserLog = Path.Combine(Directory.GetParent(Application.dataPath).FullName, "SimpleBrowser", "SimpleBrowser.log");
		File.Delete(browserLog);
		string scene = Camera +
			"object ADs_Banner_HMD_Fix\n  + CanvasGroup alpha=1\n  + ADBannerUpdater ADFakeData=false ADAutoLoopEditor=true showAdTimeMargin=0.5 showAdTimeInterval=2\n" +
			"object ADs_Banner_HMD_Fix/AD_Img_Main\n  + UnityEngine.UI.RawImage\nobject ADs_Banner_HMD_Fix/AD_Img_Logo\n  + UnityEngine.UI.RawImage\n" +
			"object ADs_Banner_HMD_Fix/AD_Text_Main\n  + UnityEngine.UI.Text\nobject ADs_Banner_HMD_Fix/AD_Text_Logo\n  + UnityEngine.UI.Text\nobject ADs_Banner_HMD_Fix/AD_Text_Time\n  + UnityEngine.UI.Text\n";
		Host.LoadSceneText("Game", scene +
			"object QT\n  + QTBannerUpdater ADAutoLoopEditor=true showAdTimeMargin=0 showAdTimeInterval=0.5\n");
		var banner = Host.FindPath("ADs_Banner_HMD_Fix").GetComponent<CanvasGroup>();

		Host.Run(2);
		Assert.Equal(0f, banner.alpha);
		Assert.True(RunUntil(() => banner.alpha == 1f, 60));
		Host.Run(1);
		Assert.Equal("Lunch time", Host.FindPath("ADs_Banner_HMD_Fix/AD_Text_Main").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("Order", Host.FindPath("ADs_Banner_HMD_Fix/AD_Text_Logo").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("ad_image.png", Host.FindPath("ADs_Banner_HMD_Fix/AD_Img_Main").GetComponent<UnityEngine.UI.RawImage>().texture.name);
		Assert.True(RunUntil(() => banner.alpha == 0f, 150));

		// the browser runs as its own process, started from the updater's threads: wait for its log
		string show = "show {'url':'http://ads-banner.example/ad1.html','distance':-0.8,'width':521,'height':170,";
		Func<string[]> requests = () => File.Exists(browserLog) ? File.ReadAllLines(browserLog) : new string[0];
		for (int n = 0; n < 100 && !(requests().Contains("close") && requests().Any(l => l.StartsWith(show))); n++) System.Threading.Thread.Sleep(50);
		Assert.Contains(requests(), l => l.StartsWith(show));
		Assert.Contains("close", requests());

		// a banner whose image fails to load shows neither the image nor its text
		File.WriteAllText(inventory + "2", File.ReadAllText(inventory).Replace("ad_image.png", "missing.png"));
		Environment.SetEnvironmentVariable("AD_INVENTORY", inventory + "2");
		Host.LoadSceneText("Game", scene);
		banner = Host.FindPath("ADs_Banner_HMD_Fix").GetComponent<CanvasGroup>();
		Host.Run(2);
		Assert.True(RunUntil(() => banner.alpha == 1f, 60));
		Host.Run(1);
		Assert.Equal(0f, Host.FindPath("ADs_Banner_HMD_Fix/AD_Img_Main").GetComponent<UnityEngine.UI.RawImage>().color.a);
		Assert.True(string.IsNullOrEmpty(Host.FindPath("ADs_Banner_HMD_Fix/AD_Text_Main").GetComponent<UnityEngine.UI.Text>().text));
	}

	// A10: the UI gaze tracker raises GazeOn while the head's ray falls inside its rectangle and GazeOff when it
	// leaves (the vision impression trackers are run by the A4..A7 and A13 tests).
	[Fact]
	public void A10_UIGazeTrackerFollowsTheHeadRay()
	{
		Start();
		Host.LoadSceneText("Game", Camera +
			"object Panel pos=0,0,5\n  + RectTransform sizeDelta=2,2\n  + weltaRex.UIGazeTracker hmdTransform=@MainCamera\n");
		var tracker = Host.FindPath("Panel").GetComponent<UIGazeTracker>();
		int on = 0, off = 0;
		tracker.GazeOn += (sender, e) => on++;
		tracker.GazeOff += (sender, e) => off++;
		Host.Run(1);
		tracker.Enable();
		Host.Run(12);
		Assert.Equal(1, on);
		Assert.Equal(0, off);

		GameObject.Find("MainCamera").transform.rotation = Quaternion.Euler(0f, 30f, 0f);
		Host.Run(12);
		Assert.Equal(1, on);
		Assert.Equal(1, off);
	}

	// A12: ad texts come from 001_weltaRex/Resources/ADLanguages/<service language>.xml, or their default.
	[Fact]
	public void A12_LocalizedTextsComeFromTheLanguageFile()
	{
		Start();
		Host.LoadSceneText("Game",
			"object Back\n  + UnityEngine.UI.Text\n  + weltaRex.ADLocalizedText localizedID=\"ID_EndGame_Controller_Back\" defaultString=\"-\"\n" +
			"object Other\n  + UnityEngine.UI.Text\n  + weltaRex.ADLocalizedText localizedID=\"ID_Unknown\" defaultString=\"Default\"\n");
		Host.Run(1);
		Assert.Equal("Back", Host.FindPath("Back").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("Default", Host.FindPath("Other").GetComponent<UnityEngine.UI.Text>().text);
	}

	class Listener : IFetchADListener
	{
		public AD AD;
		public void OnFetchCompleted(ADFetcherResponse response) { AD = response.GetAD(0); }
	}

	// A13: a 3D model ad in the expand-ad scene: its asset bundle loads over file://, and the model's parts report
	// through AssetBundleActionReporter: 002's engagement button and (not yet active) skip button, the vision time
	// of an AD3DObjecsTracking, and AnimStateDetector's "Idle", which ends the ad into the next scene; the ad's
	// completed tracker fires after the service's 3D model time (2 s), with its watch time. The scene's
	// UserDataCollector reports the device (its identifier among them) and WaveVREventCanvasEnabler tags its canvas.
	[Fact]
	public void A13_ThreeDModelAdReportsItsActionsAndEndsWithItsAnimation()
	{
		Start();
		var listener = new Listener();
		ADController.Instance.Init("test");
		ADController.Instance.Fetch3DModel("POS_3DMODEL", 1, listener);
		ADController.Instance.Update();
		ADController.Instance.Deinit();
		ExpandADSceneController.Setup(listener.AD, "Next");
		Host.LoadSceneText("ExpandADScene", Camera +
			"object Controller\n  + weltaRex.ExpandADSceneController videoTexture=@Screen videoTexture360=@Sphere loadingComponents=[] loadingComponents360=[] loadingComponents3DModel=[]\n" +
			"  + weltaRex.UserDataCollector appVersion=\"1.0\"\n  + weltaRex.WaveVREventCanvasEnabler eventCanvases=[@Canvas]\n" +
			"object Screen\n  + MeshRenderer\n  + weltaRex.VideoTexture\nobject Sphere\n  + MeshRenderer\n  + weltaRex.VideoTexture360\n" +
			"object Canvas\n  + Canvas\n" +
			"object Model\n  + Animator defaultState=\"Intro\"\n  + weltaRex.AnimStateDetector\n" +
			"object Model/Logo pos=0,0,4\n  + MeshRenderer\n  + weltaRex.AD3DObjecsTracking MainCamera=@MainCamera\n" +
			"object Model/Btn_Gear\n  + UnityEngine.UI.Image\n  + UnityEngine.UI.Button onClick=[@Model/Btn_Gear:braribexADUnity.EngagementHandler.BtnOnClick]\n  + braribexADUnity.EngagementHandler\n" +
			"object Model/Skip\n  + UnityEngine.UI.Image\n  + UnityEngine.UI.Button onClick=[@Model/Skip:braribexADUnity.SkipUIAssetbundleBehavior.BtnOnClick]\n  + braribexADUnity.SkipUIAssetbundleBehavior\n");

		Assert.True(RunUntil(() => Fired("3DModelStarted") == 1, 60));
		Assert.Contains(Host.Output, l => l.Contains("[LoadingADPlayer3DModel] 3D model shown: ADModel"));
		Assert.Contains(Host.Output, l => l.Contains("reportUserData(" + SystemInfo.operatingSystem + ", 1.0, "));
		Assert.Contains(Host.Output, l => l.Contains(", " + SystemInfo.deviceUniqueIdentifier + ", " + SystemInfo.operatingSystem + ")"));
		Assert.Equal("EventCanvas", GameObject.Find("Canvas").tag);

		InputFile.Do("click", new[] { "Model/Btn_Gear" });
		InputFile.Do("click", new[] { "Model/Skip" });
		Host.Run(60);
		Assert.Equal(1, Fired("3DModelEngagement"));
		// a gaze click on the headset reports the engagement as well
		Host.FindPath("Model/Btn_Gear").GetComponent<braribexADUnity.EngagementHandler>().InteractiveItem_OnClick();
		Assert.Equal(2, Fired("3DModelEngagement"));
		Assert.Contains(Host.Output, l => l.Contains("OnAction(SkipBtnClicked)"));
		Host.FindPath("Model/Logo").SetActive(false);
		Assert.Equal(1, Fired("3DModelFocus"));
		Assert.Contains(Host.Output, l => l.Contains("OnAction(VisionImp_Logo_1"));
		Assert.Equal(0, Fired("3DModelCompleted"));
		Assert.True(RunUntil(() => Fired("3DModelCompleted") == 1, 90));
		Assert.Contains(Host.Output, l => l.Contains("/t/3DModelCompleted?watch_time=2."));
		Assert.Equal("ExpandADScene", SceneManager.GetActiveScene().name);

		Host.FindPath("Model").GetComponent<Animator>().Play("Idle");
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Next", 10));
		Assert.Equal(0, Fired("3DModelSkip"));

		// a 3D model ad without its model goes on to the next scene
		string inventory = Path.Combine(Host.ScenesDir, "ads.json");
		File.WriteAllText(inventory, "{\"ads\":[{\"type\":\"3DMODEL\",\"position\":\"POS_3DMODEL\"}]}");
		Environment.SetEnvironmentVariable("AD_INVENTORY", inventory);
		ADController.Instance.Init("test");
		ADController.Instance.Fetch3DModel("POS_3DMODEL", 1, listener);
		ADController.Instance.Update();
		ADController.Instance.Deinit();
		ExpandADSceneController.Setup(listener.AD, "Next");
		Host.LoadSceneText("ExpandADScene", "object Controller\n  + weltaRex.ExpandADSceneController videoTexture=@Screen videoTexture360=@Sphere\n" +
			"object Screen\n  + MeshRenderer\n  + weltaRex.VideoTexture\nobject Sphere\n  + MeshRenderer\n  + weltaRex.VideoTexture360\n");
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Next", 300));
	}
}
