// Job A3 through 001's own code: example/Loading.scene (weltaRex.LoadingController, LoadingADPlayerVideo and the
// game's StartGameController and SkipADController) fetches the video ad of example/ads.json, plays it while
// FirstSceneName loads, and the start or skip button (a host `click`) activates the first scene; a scene with
// LoadingController3DModel does the same with the 3D model ad.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using weltaRex;
using Xunit;

public class LoadingTests
{
	static string Example(string file) { return Repo.File("example/" + file); }

	static int RunUntil(Func<bool> done, int frames)
	{
		for (int n = 0; n < frames; n++)
		{
			if (done()) return n;
			Host.Frame();
		}
		return -1;
	}

	// A3: the video ad plays while the first scene loads and fires its started and 50% (with watch_time) trackers; the
	// skip button turns on after the ad's skip time; the start button, or in a second start the skip button (with
	// its skip tracker), activates the loaded first scene; in a third start with no click, the ad's end does.
	[Fact]
	public void A3_VideoAdPlaysWhileLoadingAndStartOrSkipButtonActivatesFirstScene()
	{
		Host.Reset();
		Host.Echo = false;
		Environment.SetEnvironmentVariable("AD_INVENTORY", Example("ads.json"));
		Host.LoadAssemblies();
		Host.LoadScene(Example("Loading.scene"));

		var videoScreen = Host.FindPath("VideoScreen").GetComponent<VideoScreenCanvas>();
		var gameLoading = Host.FindPath("GameLoading").GetComponent<GameLoadingCanvas>();
		var videoTexture = Host.FindPath("VideoScreen/VideoQuad").GetComponent<VideoTexture>();

		// the fetched video ad plays on the video screen and fires its started tracker; the skip button is off
		Assert.True(RunUntil(() => videoScreen.canvas.alpha == 1f && videoScreen.videoQuad.enabled, 120) >= 0);
		Assert.True(videoTexture.IsVideoStart());
		Assert.Contains(Host.Output, l => l.Contains("[Tracker] fire Video videoStarted"));
		Assert.False(videoScreen.skipADButton.enabled);
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);

		// the skip button turns on after the ad's skip time (2 s)
		Assert.InRange(RunUntil(() => videoScreen.skipADButton.enabled, 180), 115, 125);

		// once the first scene is loaded, the start button shows while the ad still plays
		Assert.True(RunUntil(() => gameLoading.startButton.enabled, 300) >= 0);
		Assert.False(videoTexture.IsVideoEnd());
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);

		// at half the video (5 s of 10 s) its percentage tracker fires with the watch time, at the first check past 50%
		Assert.True(RunUntil(() => Host.Output.Exists(l => l.Contains("GET http://localhost:8765/t/videoPercentage?watch_time=5.083&")), 180) >= 0);

		InputFile.Do("click", new[] { "GameLoading/StartButton" });
		Host.Run(3);
		Assert.Equal("Boot", SceneManager.GetActiveScene().name);

		// a second start: the skip button, once the loading is done, activates the first scene as well
		Host.Reset();
		Host.Echo = false;
		Host.LoadScene(Example("Loading.scene"));
		gameLoading = Host.FindPath("GameLoading").GetComponent<GameLoadingCanvas>();
		Host.Run(1);   // the canvases hide their buttons at Start
		Assert.True(RunUntil(() => gameLoading.startButton.enabled, 300) >= 0);
		InputFile.Do("click", new[] { "VideoScreen/SkipButton" });
		Host.Run(3);
		Assert.Equal("Boot", SceneManager.GetActiveScene().name);
		Assert.Contains(Host.Output, l => l.Contains("[Tracker] fire Video videoAction skip"));

		// a third start with no click: the ad, played to its end (10 s), activates the first scene by itself
		Host.Reset();
		Host.Echo = false;
		Host.LoadScene(Example("Loading.scene"));
		Assert.InRange(RunUntil(() => SceneManager.GetActiveScene().name == "Boot", 700), 600, 630);
		Assert.Contains(Host.Output, l => l.Contains("[Tracker] fire Video videoCompleted"));
	}

	// A3 with a 3D model ad: LoadingController3DModel shows the fetched model (LoadingADPlayer3DModel), which lets the
	// first scene load behind it (Action_LoadNextScene); once it is loaded, the start button activates it. Without a
	// model to show (it fails to load, or no ad is fetched) the first scene loads and is activated all the same.
	[Fact]
	public void A3_ThreeDModelAdShowsWhileLoadingAndStartButtonActivatesFirstScene()
	{
		Host.Reset();
		Host.Echo = false;
		Environment.SetEnvironmentVariable("AD_INVENTORY", Example("ads.json"));
		Host.LoadAssemblies();
		Host.ScenesDir = Repo.File("example");
		string scene = "object MainCamera tag=MainCamera\n  + Camera\n" +
			"object Loading\n  + weltaRex.LoadingConfig AD_ID=\"example-app\" Position_ID=\"POS_3DMODEL\" FirstSceneName=\"Boot\"\n" +
			"  + weltaRex.DummyGameLoadingCanvas\n  + weltaRex.LoadingController3DModel gameLoadingCanvas=@Loading\n" +
			"object StartButton\n  + UnityEngine.UI.Image\n  + UnityEngine.UI.Button onClick=[@StartButton:braribexADUnity.StartGameController.OnStartGame]\n  + braribexADUnity.StartGameController\n";
		Host.LoadSceneText("Loading", scene);

		Assert.True(RunUntil(() => Host.Output.Exists(l => l.Contains("[Tracker] fire 3D model 3DModelStarted")), 60) >= 0);
		Host.Run(240);   // past the service's loading time (3 s)
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);
		InputFile.Do("click", new[] { "StartButton" });
		Host.Run(3);
		Assert.Equal("Boot", SceneManager.GetActiveScene().name);

		// a model that fails to load lets the loading finish all the same, into the first scene
		string inventory = Path.Combine(Path.GetTempPath(), "ads-" + Guid.NewGuid().ToString("N") + ".json");
		File.WriteAllText(inventory, File.ReadAllText(Example("ads.json")).Replace("media/ad_model.bundle", "media/missing.bundle"));
		Environment.SetEnvironmentVariable("AD_INVENTORY", inventory);
		Host.Reset();
		Host.Echo = false;
		Host.ScenesDir = Repo.File("example");
		Host.LoadSceneText("Loading", scene);
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Boot", 300) >= 0);
		Assert.DoesNotContain(Host.Output, l => l.Contains("3DModelStarted"));

		// so does a 3D model ad without its model, under UnifiedLoadingController
		File.WriteAllText(inventory, File.ReadAllText(Example("ads.json")).Replace("\"model\":", "\"x\":"));
		Host.Reset();
		Host.Echo = false;
		Host.ScenesDir = Repo.File("example");
		Host.LoadSceneText("Loading", scene.Replace("weltaRex.LoadingController3DModel gameLoadingCanvas=@Loading", "weltaRex.UnifiedLoadingController gameLoadingCanvas=@Loading videoTexture=@Loading videoTexture360=@Loading\n  + weltaRex.VideoTexture\n  + weltaRex.VideoTexture360"));
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Boot", 300) >= 0);
		File.Delete(inventory);

		// so does a fetch that finds no 3D model ad (no fill)
		Environment.SetEnvironmentVariable("AD_INVENTORY", Example("ads.json"));
		Host.Reset();
		Host.Echo = false;
		Host.ScenesDir = Repo.File("example");
		Host.LoadSceneText("Loading", scene.Replace("POS_3DMODEL", "POS_NOTHING"));
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Boot", 300) >= 0);
	}
}
