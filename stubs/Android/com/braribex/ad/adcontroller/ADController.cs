// Stand-in for the Java ad service com.braribex.ad.adcontroller.ADController: no ad server here. The ads and the
// service's settings come from the JSON inventory file named by the environment variable AD_INVENTORY (format in
// the README), read at init and again whenever AD_INVENTORY names another file. A fetch queues a request and returns its id (-1 when not initialised or the
// arguments are bad); update() answers every queued request through the listener (the C# ADControllerListener
// proxy, method OnFetchADCompleted) with up to `count` ads of that type at that position, or the no-ad error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using com.braribex.ad.common;
using Logger = com.braribex.ad.common.Logger;
using UnityEngine;

namespace com.braribex.ad.adcontroller
{
	public class ADController
	{
		static readonly ADController instance = new ADController();
		static readonly string[] typeNames = { "BANNER", "PLACEMENT", "VIDEO", "360VIDEO", "ENDGAME", "3DMODEL", "3DPLACEMENT", "MIXED", "EXPANDADINSCENE", "EXPANDADINAPP" };
		static readonly string[] errorNames = { "OK", "ERRORPARAMETERS", "NOINTERNET", "NOCONNECTION", "NOAD", "FETCHFAILED" };
		const int TYPE_MIXED = 7;
		const int ERROR_OK = 0;
		const int ERROR_NOAD = 4;

		class Request
		{
			public int id, type, count;
			public string positionID;
		}

		AndroidJavaProxy listener;
		bool initialised;
		int lastRequestID;
		readonly List<Request> pending = new List<Request>();

		public static ADController getInstance(object activity)
		{
			return instance;
		}

		public void setListener(AndroidJavaProxy listener)
		{
			this.listener = listener;
		}

		public void init(string appID, string sdkProduct, string sdkVersion, int gameEngine, string gameEngineVersion)
		{
			Inventory.Load();
			initialised = true;
			Logger.getInstance().i("[ADController] init(" + appID + ", " + sdkProduct + " " + sdkVersion + ", engine " + gameEngine + " " + gameEngineVersion + ")");
		}

		public void deinit()
		{
			initialised = false;
			pending.Clear();
			Logger.getInstance().i("[ADController] deinit()");
		}

		public int fetchBanner(string pID, int count) { return Fetch(0, pID, count); }
		public int fetchPlacement(string pID, int width, int height, int count) { return Fetch(1, pID, count); }
		public int fetchVideo(string pID, int count) { return Fetch(2, pID, count); }
		public int fetch360Video(string pID, int count) { return Fetch(3, pID, count); }
		public int fetchEndGame(string pID, int count) { return Fetch(4, pID, count); }
		public int fetch3DModel(string pID, int count) { return Fetch(5, pID, count); }
		public int fetch3DPlacement(string pID, int width, int height, int count) { return Fetch(6, pID, count); }
		public int fetchMixed(string pID, int count) { return Fetch(7, pID, count); }
		public int fetchExpandADInScene(string pID, int width, int height, int count) { return Fetch(8, pID, count); }
		public int fetchExpandADInApp(string pID, int width, int height, int count) { return Fetch(9, pID, count); }

		int Fetch(int type, string pID, int count)
		{
			if (!initialised || string.IsNullOrEmpty(pID) || count <= 0)
			{
				Logger.getInstance().e("[ADController] fetch " + typeNames[type] + "(" + pID + ", " + count + ") refused" + (initialised ? "" : ": not initialised"));
				return -1;
			}
			Request request = new Request { id = ++lastRequestID, type = type, positionID = pID, count = count };
			pending.Add(request);
			Logger.getInstance().d("[ADController] fetch " + typeNames[type] + "(" + pID + ", " + count + ") -> request " + request.id);
			return request.id;
		}

		public void update()
		{
			Request[] requests = pending.ToArray();
			pending.Clear();
			Inventory.Refresh();
			foreach (Request request in requests)
			{
				List<AD> ads = new List<AD>();
				foreach (JsonElement ad in Inventory.Ads)
				{
					if (ads.Count < request.count && Inventory.Str(ad, "position") == request.positionID
						&& (request.type == TYPE_MIXED || TypeOf(ad) == request.type))
					{
						ads.Add(new AD(ad));
					}
				}
				int error = ads.Count > 0 ? ERROR_OK : ERROR_NOAD;
				Logger.getInstance().d("[ADController] request " + request.id + " answered: " + ads.Count + " ad(s), " + errorNames[error]);
				if (listener != null)
				{
					listener.Invoke("OnFetchADCompleted", new object[] { ADType(request.type), new ADFetcherResponse(request.id, new EnumValue(errorNames[error], error), ads) });
				}
			}
		}

		internal static int TypeOf(JsonElement ad)
		{
			return Array.IndexOf(typeNames, Inventory.Str(ad, "type"));
		}

		internal static EnumValue ADType(int type)
		{
			return new EnumValue(type < 0 ? "UNKNOWN" : typeNames[type], type);
		}

		public void handleADPlayed(object ad)
		{
			Logger.getInstance().i("[ADController] handleADPlayed(" + ad + ")");
		}

		public void reportUserData(string appPlatform, string appVersion, string deviceManufacturer, string deviceProduct, string deviceOS)
		{
			Logger.getInstance().i("[ADController] reportUserData(" + appPlatform + ", " + appVersion + ", " + deviceManufacturer + ", " + deviceProduct + ", " + deviceOS + ")");
		}

		public void sendBIError(string errorCode, string errorMessage)
		{
			Logger.getInstance().w("[ADController] sendBIError(" + errorCode + ", " + errorMessage + ")");
		}

		public int getPlacementEffectMillisecond() { return Inventory.Setting("placementEffectMillisecond", 2000); }
		public int getVideoEffectPercentage() { return Inventory.Setting("videoEffectPercentage", 50); }
		public int getPlacementTrackAngle() { return Inventory.Setting("placementTrackAngle", 30); }
		public float getPlacementTrackRatio() { return Inventory.Setting("placementTrackRatio", 0.1f); }
		public int getVideoTrackAngle() { return Inventory.Setting("videoTrackAngle", 30); }
		public float getVideoTrackRatio() { return Inventory.Setting("videoTrackRatio", 0.1f); }
		public int getSkipMillisecond() { return Inventory.Setting("skipMillisecond", 5000); }
		public int getVideo360ControlAngle() { return Inventory.Setting("video360ControlAngle", 30); }
		public int getVideo360ControlMillisecond() { return Inventory.Setting("video360ControlMillisecond", 3000); }
		public int getLoadingMillisecond() { return Inventory.Setting("loadingMillisecond", 3000); }
		public int get3DModelEffectMillisecond() { return Inventory.Setting("3DModelEffectMillisecond", 2000); }
		public int get3DModelSkipMillisecond() { return Inventory.Setting("3DModelSkipMillisecond", 5000); }
		public bool isVideoVolumeEnabled() { return Inventory.Setting("videoVolumeEnabled", 1f) != 0; }

		public string getLanguage()
		{
			Inventory.Refresh();
			return Inventory.Settings.ValueKind == JsonValueKind.Object ? Inventory.Str(Inventory.Settings, "language") ?? "en-US" : "en-US";
		}
	}

	// The inventory file: {"settings": {...}, "ads": [ {...}, ... ]}. Relative media paths are made file:// URLs
	// against the inventory's folder.
	public static class Inventory
	{
		internal static JsonElement Settings;
		internal static List<JsonElement> Ads = new List<JsonElement>();
		static string folder = ".";
		static string loadedPath;

		// Reloads when AD_INVENTORY names another file than the one read last.
		internal static void Refresh()
		{
			if (Environment.GetEnvironmentVariable("AD_INVENTORY") != loadedPath)
			{
				Load();
			}
		}

		internal static void Load()
		{
			Ads = new List<JsonElement>();
			Settings = default(JsonElement);
			string path = loadedPath = Environment.GetEnvironmentVariable("AD_INVENTORY");
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				Logger.getInstance().w("[ADController] no inventory (AD_INVENTORY=" + path + "): every fetch gets no ad");
				return;
			}
			folder = Path.GetDirectoryName(Path.GetFullPath(path));
			JsonElement root;
			try
			{
				root = JsonDocument.Parse(File.ReadAllText(path), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }).RootElement;
			}
			catch (Exception e)
			{
				Logger.getInstance().e("[ADController] inventory " + path + " unreadable: " + e.Message);
				return;
			}
			JsonElement element;
			if (root.TryGetProperty("settings", out element))
			{
				Settings = element;
			}
			if (root.TryGetProperty("ads", out element))
			{
				foreach (JsonElement ad in element.EnumerateArray())
				{
					Ads.Add(ad);
				}
			}
			Logger.getInstance().i("[ADController] inventory " + path + ": " + Ads.Count + " ad(s)");
		}

		internal static int Setting(string name, int fallback)
		{
			Refresh();
			JsonElement value;
			return Settings.ValueKind == JsonValueKind.Object && Settings.TryGetProperty(name, out value) ? value.GetInt32() : fallback;
		}

		internal static float Setting(string name, float fallback)
		{
			Refresh();
			JsonElement value;
			if (Settings.ValueKind == JsonValueKind.Object && Settings.TryGetProperty(name, out value))
			{
				return value.ValueKind == JsonValueKind.True ? 1 : value.ValueKind == JsonValueKind.False ? 0 : value.GetSingle();
			}
			return fallback;
		}

		internal static JsonElement Child(JsonElement element, string name)
		{
			JsonElement value;
			return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out value) && value.ValueKind != JsonValueKind.Null ? value : default(JsonElement);
		}

		internal static bool Has(JsonElement element, string name)
		{
			return Child(element, name).ValueKind != JsonValueKind.Undefined;
		}

		internal static string Str(JsonElement element, string name)
		{
			JsonElement value = Child(element, name);
			return value.ValueKind == JsonValueKind.Undefined ? null : value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
		}

		internal static float Num(JsonElement element, string name)
		{
			JsonElement value = Child(element, name);
			return value.ValueKind == JsonValueKind.Number ? value.GetSingle() : 0;
		}

		internal static bool Bool(JsonElement element, string name)
		{
			return Child(element, name).ValueKind == JsonValueKind.True;
		}

		internal static List<JsonElement> List(JsonElement element, string name)
		{
			JsonElement value = Child(element, name);
			List<JsonElement> list = new List<JsonElement>();
			if (value.ValueKind == JsonValueKind.Array)
			{
				foreach (JsonElement item in value.EnumerateArray())
				{
					list.Add(item);
				}
			}
			return list;
		}

		// A media path without a scheme is relative to the inventory's folder.
		internal static string Url(string url)
		{
			if (string.IsNullOrEmpty(url) || url.Contains("://"))
			{
				return url;
			}
			return "file://" + Path.GetFullPath(Path.Combine(folder, url));
		}

		// The video entry whose URL is url, for the video texture's length and size.
		internal static JsonElement FindVideo(string url)
		{
			Refresh();
			foreach (JsonElement ad in Ads)
			{
				JsonElement video = FindVideo(ad, url);
				if (video.ValueKind != JsonValueKind.Undefined)
				{
					return video;
				}
			}
			return default(JsonElement);
		}

		static JsonElement FindVideo(JsonElement ad, string url)
		{
			JsonElement video = Child(ad, "video");
			if (video.ValueKind == JsonValueKind.Object && Url(Str(video, "url")) == url)
			{
				return video;
			}
			JsonElement children = Child(ad, "children");
			if (children.ValueKind == JsonValueKind.Object)
			{
				foreach (JsonProperty child in children.EnumerateObject())
				{
					video = FindVideo(child.Value, url);
					if (video.ValueKind != JsonValueKind.Undefined)
					{
						return video;
					}
				}
			}
			return default(JsonElement);
		}
	}
}
