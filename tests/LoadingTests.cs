// Job A3 through 001's own code: example/Loading.scene (weltaRex.LoadingController, LoadingADPlayerVideo and the
// game's StartGameController) fetches the video ad of example/ads.json, plays it while FirstSceneName loads, and
// the start button (a host `click`) activates the first scene.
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

	[Fact]
	public void A3_VideoAdPlaysWhileLoadingAndStartButtonActivatesFirstScene()
	{
		Host.Reset();
		Host.Echo = false;
		Environment.SetEnvironmentVariable("AD_INVENTORY", Example("ads.json"));
		Host.LoadAssemblies();
		Host.LoadScene(Example("Loading.scene"));

		var videoScreen = Host.FindPath("VideoScreen").GetComponent<VideoScreenCanvas>();
		var gameLoading = Host.FindPath("GameLoading").GetComponent<GameLoadingCanvas>();
		var videoTexture = Host.FindPath("VideoScreen/VideoQuad").GetComponent<VideoTexture>();

		// the fetched video ad plays on the video screen
		Assert.True(RunUntil(() => videoScreen.canvas.alpha == 1f && videoScreen.videoQuad.enabled, 120) >= 0);
		Assert.True(videoTexture.IsVideoStart());
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);

		// once the first scene is loaded, the start button shows while the ad still plays
		Assert.True(RunUntil(() => gameLoading.startButton.enabled, 300) >= 0);
		Assert.False(videoTexture.IsVideoEnd());
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);

		InputFile.Do("click", new[] { "GameLoading/StartButton" });
		Host.Run(3);
		Assert.Equal("Boot", SceneManager.GetActiveScene().name);
	}
}
