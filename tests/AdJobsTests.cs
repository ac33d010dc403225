// Ad jobs A4..A13 (issue 11) through 001's own components in scenes, with the Java side stand-in serving
// example/ads.json (or an inventory written by the test); trackers are read from the service's log lines.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using weltaRex;
using Xunit;

public class AdJobsTests
{
	static string Start(string inventory = null)
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadAssemblies();
		Environment.SetEnvironmentVariable("AD_INVENTORY", inventory ?? Repo.File("example/ads.json"));
		Host.ScenesDir = Path.Combine(Path.GetTempPath(), "adjobs-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Host.ScenesDir);
		return Host.ScenesDir;
	}

	static void Scene(string name, string text) { File.WriteAllText(Path.Combine(Host.ScenesDir, name + ".scene"), text); }

	static bool RunUntil(Func<bool> done, int frames)
	{
		for (int n = 0; n < frames; n++)
		{
			if (done()) return true;
			Host.Frame();
			File.WriteAllLines("/tmp/adjobs.log", Host.Output);
		}
		return done();
	}

	static int Fired(string tracker) { File.WriteAllLines("/tmp/adjobs.log", Host.Output); return Host.Output.Count(l => l.Contains("[Tracker] fire ") && l.Contains(" " + tracker + " (")); }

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

	// A5: a focused in-app ad fires its click tracker once, plays its child video in the "Focused" state and
	// shows the image again, paused, when unfocused.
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
		updater.Focus();
		Assert.Equal(1, Fired("click"));
	}

	// A6: an image placement and a 3D placement show their image, fire impression started, and impression
	// completed once seen for the service's placement time (2 s).
	[Fact]
	public void A6_PlacementsShowTheirImageAndCompleteTheImpressionAfterTheViewTime()
	{
		Start();
		Host.LoadSceneText("Game", Camera +
			"object Placement pos=-2,0,5 scale=4,3,1\n  + MeshFilter\n  + MeshRenderer\n" +
			"  + ADPlacementUpdater AD_ID=\"test\" Position_ID=\"POS_PLACEMENT\" MainCamera=@MainCamera\n" +
			"object Placement3D pos=2,0,5 scale=4,3,1\n  + MeshFilter\n  + MeshRenderer\n" +
			"  + AD3DPlacementUpdater AD_ID=\"test\" Position_ID=\"POS_3DPLACEMENT\" MainCamera=@MainCamera\n");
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
		Host.Run(30);
		Assert.Equal(2, Fired("impressionCompleted"));
	}

	// A7: a video placement shows its cover, plays the video once seen for the placement time, fires its
	// started, percentage and completed trackers, then fetches the next ad.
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

		Host.Run(1);
		Assert.True(RunUntil(() => cover.enabled, 60));
		Assert.False(screen.enabled);
		Assert.Equal(1, Fired("impressionStarted"));
		Assert.True(RunUntil(() => screen.enabled, 150));
		Assert.False(cover.enabled);
		Assert.Equal(1, Fired("impressionCompleted"));
		Assert.True(RunUntil(() => Fired("videoCompleted") == 1, 700));
		Assert.Equal(1, Fired("videoPercentage 50%"));
		Host.Run(10);
		Assert.Equal(2, Host.Output.Count(l => l.Contains("fetch VIDEO(POS_VIDEO, 1)")));
	}
}
