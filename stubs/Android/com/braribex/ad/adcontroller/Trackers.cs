// Stand-in for the Java ad service's trackers. A tracker holds the URLs of one ad event from the inventory
// ("trackers" of an ad entry); firing it sends an HTTP GET to each URL (loopback only) with the parameters set
// through setParameter appended as query parameters (watch_time, event_name, object_name,
// effective_watch_time), and logs it.
using System;
using System.Collections.Generic;
using System.Text.Json;
using com.braribex.ad.common;
using Logger = com.braribex.ad.common.Logger;

namespace com.braribex.ad.adcontroller
{
	public class ADTracker
	{
		static readonly string[] parameterNames = { "watch_time", "event_name", "object_name", "effective_watch_time" };
		readonly List<string> urls = new List<string>();
		readonly string[] parameters = new string[parameterNames.Length];
		readonly string what;

		internal ADTracker(JsonElement trackers, string key, string adName)
			: this(Inventory.Child(trackers, key), adName + " " + key)
		{
		}

		// urls: an array of URL strings, or an object whose "urls" is one.
		internal ADTracker(JsonElement urls, string what)
		{
			this.what = what;
			if (urls.ValueKind == JsonValueKind.Object)
			{
				urls = Inventory.Child(urls, "urls");
			}
			if (urls.ValueKind == JsonValueKind.Array)
			{
				foreach (JsonElement url in urls.EnumerateArray())
				{
					this.urls.Add(url.GetString());
				}
			}
		}

		public void setParameter(int parameter, string value)
		{
			parameters[parameter] = value;
		}

		internal void Fire()
		{
			Logger.getInstance().i("[Tracker] fire " + what + " (" + urls.Count + " URL(s))");
			foreach (string url in urls)
			{
				string full = url;
				for (int i = 0; i < parameters.Length; i++)
				{
					if (parameters[i] != null)
					{
						full += (full.Contains("?") ? "&" : "?") + parameterNames[i] + "=" + Uri.EscapeDataString(parameters[i]);
					}
				}
				string error;
				int status = Loopback.Get(full, out error);
				Logger.getInstance().i("[Tracker] GET " + full + " -> " + (status >= 0 ? status.ToString() : error));
			}
		}
	}

	public class ADImpressionTracker
	{
		readonly ADTracker started, completed;

		internal ADImpressionTracker(ADTracker started, ADTracker completed)
		{
			this.started = started;
			this.completed = completed;
		}

		public ADTracker getStartedTracker() { return started; }
		public ADTracker getCompletedTracker() { return completed; }
	}

	public class VideoADPercentageTracker : ADTracker
	{
		readonly int percentage;

		internal VideoADPercentageTracker(JsonElement entry, string what) : base(entry, what + " " + Inventory.Num(entry, "percentage") + "%")
		{
			percentage = (int)Inventory.Num(entry, "percentage");
		}

		public int getPercentage() { return percentage; }
	}

	public class VideoADActionTracker : ADTracker
	{
		readonly string action;

		internal VideoADActionTracker(JsonElement entry, string what) : base(entry, what + " " + Inventory.Str(entry, "action"))
		{
			action = Inventory.Str(entry, "action");
		}

		public string getAction() { return action; }
	}

	public class VideoADDurationTracker : ADTracker
	{
		readonly JsonElement entry;

		internal VideoADDurationTracker(JsonElement entry, string what) : base(entry, what)
		{
			this.entry = entry;
		}

		public float getStartTime() { return Inventory.Num(entry, "startTime"); }
		public float getEndTime() { return Inventory.Num(entry, "endTime"); }
		public float getInterval() { return Inventory.Num(entry, "interval"); }
		public bool isRepeated() { return Inventory.Bool(entry, "repeated"); }
	}

	public class VideoADTracker
	{
		readonly ADTracker started, completed;
		readonly List<VideoADPercentageTracker> percentageTrackers = new List<VideoADPercentageTracker>();
		readonly List<VideoADActionTracker> actionTrackers = new List<VideoADActionTracker>();
		internal readonly List<VideoADDurationTracker> durationTrackers = new List<VideoADDurationTracker>();

		internal VideoADTracker(JsonElement trackers, string adName)
		{
			started = new ADTracker(trackers, "videoStarted", adName);
			completed = new ADTracker(trackers, "videoCompleted", adName);
			foreach (JsonElement entry in Inventory.List(trackers, "videoPercentage"))
			{
				percentageTrackers.Add(new VideoADPercentageTracker(entry, adName + " videoPercentage"));
			}
			foreach (JsonElement entry in Inventory.List(trackers, "videoAction"))
			{
				actionTrackers.Add(new VideoADActionTracker(entry, adName + " videoAction"));
			}
			foreach (JsonElement entry in Inventory.List(trackers, "videoDuration"))
			{
				durationTrackers.Add(new VideoADDurationTracker(entry, adName + " videoDuration"));
			}
		}

		public ADTracker getStartedTracker() { return started; }
		public ADTracker getCompletedTracker() { return completed; }
		public int getPercentageTrackerCount() { return percentageTrackers.Count; }
		public VideoADPercentageTracker getPercentageTracker(int index) { return percentageTrackers[index]; }
		public int getActionTrackerCount() { return actionTrackers.Count; }
		public VideoADActionTracker getActionTracker(int index) { return actionTrackers[index]; }
	}

	public class ThreeDModelADDurationTracker : ADTracker
	{
		readonly float duration;

		internal ThreeDModelADDurationTracker(JsonElement entry, string what) : base(entry, what)
		{
			duration = Inventory.Num(entry, "duration");
		}

		public float getDuration() { return duration; }
	}

	public class ThreeDModelADTracker
	{
		readonly ADTracker started, completed, skip, engagement, focus;
		readonly ThreeDModelADDurationTracker duration;

		internal ThreeDModelADTracker(JsonElement trackers, string adName)
		{
			started = new ADTracker(trackers, "3DModelStarted", adName);
			completed = new ADTracker(trackers, "3DModelCompleted", adName);
			skip = new ADTracker(trackers, "3DModelSkip", adName);
			engagement = new ADTracker(trackers, "3DModelEngagement", adName);
			focus = new ADTracker(trackers, "3DModelFocus", adName);
			if (Inventory.Has(trackers, "3DModelDuration"))
			{
				duration = new ThreeDModelADDurationTracker(Inventory.Child(trackers, "3DModelDuration"), adName + " 3DModelDuration");
			}
		}

		public ADTracker getStartedTracker() { return started; }
		public ADTracker getCompletedTracker() { return completed; }
		public ADTracker getSkipTracker() { return skip; }
		public ThreeDModelADDurationTracker getDurationTracker() { return duration; }
		public ADTracker getEngagementTracker() { return engagement; }
		public ADTracker getFocusTracker() { return focus; }
	}
}
