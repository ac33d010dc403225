// Ad service jobs A1, A2, A11 through 001's own code (weltaRex.ADController, AD, trackers, VideoTexture) over the
// Java side stand-in (stubs/Android) and the example inventory (example/ads.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using weltaRex;
using Xunit;

/// <summary>
/// Runs the ad service jobs A1, A2 and A11 against ADController, its ads and trackers, and
/// VideoTexture. A1 checks that fetches answer their listeners with ads or a no-fill error, and
/// that paired Init and Deinit calls release the service only at the last Deinit. A2 points the
/// inventory's tracker URLs at a local HTTP server and checks that each fired tracker arrives with
/// its parameters. A11 drives a local video through frames, including a user pause that an app
/// pause and resume leave in place. Each test calls Start first, and in A1 no response arrives
/// until Update runs.
/// </summary>
public class AdServiceTests
{
	/// <summary>
	/// Keeps every response it is given, so a test can assert that exactly one arrived.
	/// </summary>
	class Listener : IFetchADListener
	{
		public readonly List<ADFetcherResponse> Responses = new List<ADFetcherResponse>();
		public void OnFetchCompleted(ADFetcherResponse response) { Responses.Add(response); }
	}

	/// <summary>
	/// Clears the host and points the service at the example inventory, which A2 then swaps for its
	/// own copy before Init.
	/// </summary>
	static void Start()
	{
		Host.Reset();
		Host.Echo = false;
		Environment.SetEnvironmentVariable("AD_INVENTORY", Repo.File("example/ads.json"));
	}

	[Fact]
	public void A1_FetchAnswersTheListenerWithTheAdsOrNoFill()
	{
		Start();
		var two = new Listener();
		var none = new Listener();
		ADController.Instance.Init("TEST_APP");
		ADController.Instance.Init("TEST_APP");
		ADController.Instance.FetchBanner("POS_BANNER", 2, two);
		ADController.Instance.FetchBanner("POS_NOTHING", 1, none);
		// a nested Deinit keeps the service and its pending fetches; only the last one releases it
		ADController.Instance.Deinit();
		Assert.Empty(two.Responses);
		// The service is still held from the second Init, so this Update delivers both pending
		// fetches without logging a deinit.
		ADController.Instance.Update();
		Assert.DoesNotContain(Host.Output, l => l.Contains("deinit()"));
		ADController.Instance.Deinit();
		Assert.Single(Host.Output, l => l.Contains("deinit()"));

		var response = Assert.Single(two.Responses);
		Assert.Equal(ADFetcherErrorType.ADFETCHER_ERROR_TYPE_OK, response.GetError());
		Assert.Equal(2, response.GetADCount());
		AD first = response.GetAD(0), second = response.GetAD(1);
		Assert.Equal(ADType.AD_TYPE_BANNER, first.GetADType());
		Assert.Equal("Banner one", first.GetTitle());
		Assert.Equal("First banner", first.GetBody());
		Assert.Equal("Banner two", second.GetTitle());
		ADImage image = second.GetImage();
		Assert.Equal(64, image.GetWidth());
		Assert.Equal(32, image.GetHeight());
		// The image URL is a file URI, and its local path must exist on disk.
		Assert.True(File.Exists(new Uri(image.GetURL()).LocalPath));
		Assert.Equal(16, first.GetIcon().GetWidth());
		Assert.Null(first.GetVideo());

		var noFill = Assert.Single(none.Responses);
		Assert.Equal(ADFetcherErrorType.ADFETCHER_ERROR_TYPE_NOAD, noFill.GetError());
		Assert.Equal(0, noFill.GetADCount());
	}

	[Fact]
	public void A2_FiredTrackersReachTheirURLsWithTheirParameters()
	{
		Start();
		// a free loopback port, with the inventory's tracker URLs pointed there
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		// The probe is stopped so that HttpListener can bind the same port.
		probe.Stop();
		string inventory = Path.Combine(Path.GetTempPath(), "ads-" + port + ".json");
		// Replacing the host and port in the copied inventory redirects all of its tracker URLs to
		// this server.
		File.WriteAllText(inventory, File.ReadAllText(Repo.File("example/ads.json")).Replace("localhost:8765", "localhost:" + port));
		Environment.SetEnvironmentVariable("AD_INVENTORY", inventory);
		var received = new List<string>();
		using (var server = new HttpListener())
		{
			server.Prefixes.Add("http://localhost:" + port + "/");
			server.Start();
			// The loop ends when server.Stop makes GetContext throw, and the empty catch swallows
			// that.
			var serving = new Thread(() =>
			{
				try
				{
					while (true)
					{
						var context = server.GetContext();
						// The lock is needed because the test thread reads this list after the
						// server stops.
						lock (received) received.Add(context.Request.Url.PathAndQuery);
						context.Response.StatusCode = 200;
						context.Response.Close();
					}
				}
				catch (Exception) { }
			}) { IsBackground = true };
			serving.Start();

			var listener = new Listener();
			ADController.Instance.Init("TEST_APP");
			ADController.Instance.FetchVideo("POS_VIDEO", 1, listener);
			ADController.Instance.Update();
			AD ad = Assert.Single(listener.Responses).GetAD(0);

			ad.FireImpressionStartedTracking();
			ADTracker completed = ad.GetVideoADTracker().GetCompletedTracker();
			// These parameters go out in the order they were set:
			// watch_time=10&effective_watch_time=8.5, as asserted below.
			completed.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, "10");
			completed.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_EFFECTIVE_WATCH_TIME, "8.5");
			ad.FireVideoCompletedTracking();
			int index = 0;
			VideoADPercentageTracker percentage = null;
			// The matching tracker and its index come back through the ref arguments, and the
			// index selects what FireVideoPercentageTracking fires.
			Assert.True(ad.GetVideoADTracker().FindPercentageTracker(60, 0, ref index, ref percentage));
			percentage.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, "5");
			ad.FireVideoPercentageTracking(index);
			ad.Fire3DModelDurationTracking();   // an ad without that tracker fires nothing
			ADController.Instance.Deinit();
			server.Stop();
		}
		File.Delete(inventory);

		lock (received)
		{
			Assert.Contains("/t/impressionStarted", received);
			Assert.Contains("/t/videoCompleted?watch_time=10&effective_watch_time=8.5", received);
			Assert.Contains("/t/videoPercentage?watch_time=5", received);
			Assert.DoesNotContain(received, r => r.Contains("3DModel"));
		}
	}

	[Fact]
	public void A11_VideoTexturePlaysTheVideoToItsEndWithTheFrames()
	{
		Start();
		var screen = new GameObject("Screen");
		var renderer = screen.AddComponent<MeshRenderer>();
		var video = screen.AddComponent<VideoTexture>();
		video.videoURL = "file://" + Repo.File("example/media/ad_video.mp4");
		video.associatedMeshRenders = new[] { renderer };

		// At 60 frames a second, 150 frames is 2.5 s, so the current time must fall between 2000
		// and 2999 ms.
		Host.Run(150);   // 2.5 s of the 3 s video
		Assert.True(video.IsVideoReady());
		Assert.True(video.IsVideoStart());
		Assert.False(video.IsVideoEnd());
		Assert.Equal(3000, video.GetVideoLength());
		Assert.InRange(video.GetVideoCurrentTime(), 2000, 2999);

		// a video the user paused stays paused when the app is paused and resumed
		video.Pause();
		long at = video.GetVideoCurrentTime();
		// These messages simulate the app pausing and resuming, and the user's pause must survive
		// both.
		screen.SendMessage("OnApplicationPause", true);
		screen.SendMessage("OnApplicationPause", false);
		Host.Run(30);
		Assert.Equal(at, video.GetVideoCurrentTime());
		video.Play();

		// The video is at about 2.5 s, so one more second passes its 3000 ms length.
		Host.Run(60);
		Assert.True(video.IsVideoEnd());
		Assert.False(video.IsVideoError());
	}
}
