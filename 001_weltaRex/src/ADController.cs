/*
 * Single bridge between Unity and the Java ad controller. Construction fetches the Java controller
 * for the current activity, registers this object as its listener, prepares an empty listener
 * table for each ADType, and collects SDK and engine details that Init sends. Each fetch method
 * gets a request ID from Java and stores the caller's listener under it. Update polls Java while
 * any fetch is pending, and Java's callback to OnFetchADCompleted routes the response to that
 * listener and removes it. Init and Deinit are reference counted.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
using UnityEngine;
using System.Text.RegularExpressions;


namespace weltaRex
{
	/// <summary>
	/// As an AndroidJavaProxy for the Java listener interface, this object receives Java calls by
	/// method name, which is how OnFetchADCompleted is reached.
	/// </summary>
	public class ADController : AndroidJavaProxy {
		/// <summary>
		/// Created once by the static initializer. Every caller shares this one Java controller and
		/// its listener tables.
		/// </summary>
		private static readonly ADController instance = new ADController();
		public static ADController Instance { get { return instance; } }

		private AndroidJavaObject javaObject;

		/// <summary>
		/// Pending fetch listeners, with one inner table per ADType keyed by the request ID Java
		/// returned. The constructor fills an entry for every enum value, so lookups by type never
		/// miss.
		/// </summary>
		private System.Collections.Generic.Dictionary<ADType, System.Collections.Generic.Dictionary<long, IFetchADListener>> fetchADListeners;
		/// <summary>
		/// Counts fetches still waiting for a callback across all types. Update calls Java only
		/// while this is above zero.
		/// </summary>
		private int fetchADCount;

		private string sdkProduct;
		private string sdkVersion;
		private GameEngineType gameEngine;
		private string gameEngineVersion;

		/// <summary>
		/// Reference count of Init calls. Only the first Init and the Deinit that brings the count
		/// back to zero reach Java.
		/// </summary>
		private int initCount;

		/// <summary>
		/// The listener is registered right after getting the Java instance, so callbacks have a
		/// target. The version and engine values set below are only sent to Java later, by Init.
		/// </summary>
		private ADController () : base("com.braribex.ad.adcontroller.ADControllerListener") {
			using (var jobj = new AndroidJavaClass("com.braribex.ad.adcontroller.ADController"))
			{
				javaObject = jobj.CallStatic<AndroidJavaObject>("getInstance", Utils.GetCurrentActivity());
				javaObject.Call("setListener", this);
			}
			fetchADListeners = new System.Collections.Generic.Dictionary<ADType, System.Collections.Generic.Dictionary<long, IFetchADListener>>();
			foreach (ADType adType in System.Enum.GetValues(typeof(ADType)))
			{
				fetchADListeners[adType] = new System.Collections.Generic.Dictionary<long, IFetchADListener>();
			}

			sdkProduct = "vad";
			sdkVersion = GetAssemblyFileVersion();
			gameEngine = GameEngineType.GAME_ENGINE_TYPE_UNITY;
			gameEngineVersion = GetUnityVersion();

			LogSystemInfo();
		}

		public void Init(string appID)
		{
			// Post-increment means the check sees the old count. With three Init calls, only the
			// first one, at count 0, initializes Java.
			if (initCount++ == 0)
			{
				javaObject.Call("init", appID, sdkProduct, sdkVersion, (int)gameEngine, gameEngineVersion);
			}
		}
		public void SendBIError(string errorCode, string errorMsg)
		{
			javaObject.Call("sendBIError", errorCode, errorMsg);
		}
		public void Deinit()
		{
			// Pre-decrement: Init, Init, Deinit leaves the count at 1 and Java running. The second
			// Deinit reaches 0, deinitializes Java and drops all pending listeners, so later
			// responses find no match.
			if (--initCount == 0)
			{
				javaObject.Call("deinit");
				foreach (ADType adType in System.Enum.GetValues(typeof(ADType)))
				{
					fetchADListeners[adType].Clear();
				}
				fetchADCount = 0;
			}
		}

		/// <summary>
		/// Every fetch method follows this pattern. Java returns a request ID, and -1 means the
		/// request was refused, which is only logged. Any other ID stores the listener under this
		/// ad type until the matching callback arrives. Dictionary.Add throws if the same ID is
		/// already pending for the type.
		/// </summary>
		public void FetchBanner(string pID, int count, IFetchADListener listener)
		{
			int requestID;
			requestID = javaObject.Call<int>("fetchBanner", pID,count);
			if (requestID != -1)
			{
				fetchADListeners[ADType.AD_TYPE_BANNER].Add(requestID, listener);
				fetchADCount++;
			}
			else
			{
				ADLogger.Instance.E("[ADController] FetchBanner(" + pID + ", " + count + ") failed");
			}
		}
		/// <summary>
		/// Same pattern as FetchBanner. Width and height go to Java with the request, but the
		/// failure log omits them.
		/// </summary>
		public void FetchPlacement(string pID, int width, int height, int count, IFetchADListener listener)
		{
			int requestID;
			requestID = javaObject.Call<int>("fetchPlacement", pID, width, height, count);
			if (requestID != -1)
			{
				fetchADListeners[ADType.AD_TYPE_PLACEMENT].Add(requestID, listener);
				fetchADCount++;
			}
			else
			{
				ADLogger.Instance.E("[ADController] FetchPlacement(" + pID + ", " + count + ") failed");
			}
		}
		public void FetchVideo(string pID, int count, IFetchADListener listener)
		{
			int requestID;
			requestID = javaObject.Call<int>("fetchVideo", pID, count);
			if (requestID != -1)
			{
				fetchADListeners[ADType.AD_TYPE_VIDEO].Add(requestID, listener);
				fetchADCount++;
			}
			else
			{
				ADLogger.Instance.E("[ADController] FetchVideo(" + pID + ", " + count + ") failed");
			}
		}
		public void Fetch360Video(string pID, int count, IFetchADListener listener)
		{
			int requestID;
			requestID = javaObject.Call<int>("fetch360Video", pID, count);
			if (requestID != -1)
			{
				fetchADListeners[ADType.AD_TYPE_360VIDEO].Add(requestID, listener);
				fetchADCount++;
			}
			else
			{
				ADLogger.Instance.E("[ADController] Fetch360Video(" + pID + ", " + count + ") failed");
			}
		}
		public void FetchEndGame(string pID, int count, IFetchADListener listener)
		{
			int requestID;
			requestID = javaObject.Call<int>("fetchEndGame", pID, count);
			if (requestID != -1)
			{
				fetchADListeners[ADType.AD_TYPE_ENDGAME].Add(requestID, listener);
				fetchADCount++;
			}
			else
			{
				ADLogger.Instance.E("[ADController] FetchEndGame(" + pID + ", " + count + ") failed");
			}
		}
		public void Fetch3DModel(string pID, int count, IFetchADListener listener)
		{
			int requestID;
			requestID = javaObject.Call<int>("fetch3DModel", pID, count);
			if (requestID != -1)
			{
				fetchADListeners[ADType.AD_TYPE_3DMODEL].Add(requestID, listener);
				fetchADCount++;
			}
			else
			{
				ADLogger.Instance.E("[ADController] Fetch3DModel(" + pID + ", " + count + ") failed");
			}
		}
		public void Fetch3DPlacement(string pID, int width, int height, int count, IFetchADListener listener)
		{
			int requestID;
			requestID = javaObject.Call<int>("fetch3DPlacement", pID, width, height, count);
			if (requestID != -1)
			{
				fetchADListeners[ADType.AD_TYPE_3DPLACEMENT].Add(requestID, listener);
				fetchADCount++;
			}
			else
			{
				ADLogger.Instance.E("[ADController] Fetch3DPlacement(" + pID + ", " + count + ") failed");
			}
		}
		public  void FetchMixed(string pID, int count, IFetchADListener listener)
		{
			int requestID;
			requestID = javaObject.Call<int>("fetchMixed", pID, count);
			if (requestID != -1)
			{
				fetchADListeners[ADType.AD_TYPE_MIXED].Add(requestID, listener);
				fetchADCount++;
			}
			else
			{
				ADLogger.Instance.E("[ADController] FetchMixed(" + pID + ", " + count + ") failed");
			}
		}
		public void FetchExpandADInScene(string pID, int width, int height, int count, IFetchADListener listener)
		{
			int requestID;
			requestID = javaObject.Call<int>("fetchExpandADInScene", pID, width, height, count);
			if (requestID != -1)
			{
				fetchADListeners[ADType.AD_TYPE_EXPANDADINSCENE].Add(requestID, listener);
				fetchADCount++;
			}
			else
			{
				ADLogger.Instance.E("[ADController] FetchExpandADInScene(" + pID + ", " + count + ") failed");
			}
		}
		public void FetchExpandADInApp(string pID, int width, int height, int count, IFetchADListener listener)
		{
			int requestID;
			requestID = javaObject.Call<int>("fetchExpandADInApp", pID, width, height, count);
			if (requestID != -1)
			{
				fetchADListeners[ADType.AD_TYPE_EXPANDADINAPP].Add(requestID, listener);
				fetchADCount++;
			}
			else
			{
				ADLogger.Instance.E("[ADController] FetchExpandADInApp(" + pID + ", " + count + ") failed");
			}
		}
		/// <summary>
		/// Called every frame from a MonoBehaviour's Update, as QTBannerUpdater does. Java is only
		/// polled while fetches are pending, so idle frames make no Java call.
		/// </summary>
		public void Update()
		{
			if (fetchADCount > 0)
			{
				javaObject.Call("update");
			}
		}
		public void ReportUserData(string appPlatform, string appVersion, string deviceManufacturer, string deviceProduct, string deviceOS)
		{
			javaObject.Call("reportUserData", appPlatform, appVersion, deviceManufacturer, deviceProduct, deviceOS);
		}
		public void HandleADPlayed(AD ad)
		{
			// A null ad throws here before any Java call is made.
			javaObject.Call("handleADPlayed", ad.getJavaObject());
		}
		public int GetPlacementEffectMillisecond()
		{
			return javaObject.Call<int>("getPlacementEffectMillisecond");
		}
		public int GetVideoEffectPercentage()
		{
			return javaObject.Call<int>("getVideoEffectPercentage");
		}
		public int GetPlacementTrackAngle()
		{
			return javaObject.Call<int>("getPlacementTrackAngle");
		}
		public float GetPlacementTrackRatio()
		{
			return javaObject.Call<float>("getPlacementTrackRatio");
		}
		public int GetVideoTrackAngle()
		{
			return javaObject.Call<int>("getVideoTrackAngle");
		}
		public float GetVideoTrackRatio()
		{
			return javaObject.Call<float>("getVideoTrackRatio");
		}
		public int GetSkipMillisecond()
		{
			return javaObject.Call<int>("getSkipMillisecond");
		}
		public int GetVideo360ControlAngle()
		{
			return javaObject.Call<int>("getVideo360ControlAngle");
		}
		public int GetVideo360ControlMillisecond()
		{
			return javaObject.Call<int>("getVideo360ControlMillisecond");
		}
		public bool IsVideoVolumeEnabled()
		{
			return javaObject.Call<bool>("isVideoVolumeEnabled");
		}
		public int GetLoadingMillisecond()
		{
			return javaObject.Call<int>("getLoadingMillisecond");
		}
		public int Get3DModelEffectMillisecond()
		{
			return javaObject.Call<int>("get3DModelEffectMillisecond");
		}
		public int Get3DModelSkipMillisecond()
		{
			return javaObject.Call<int>("get3DModelSkipMillisecond");
		}

		private string GetAssemblyFileVersion()
		{
			// Takes the four-part version of the assembly this code is compiled into; Init sends
			// it as the SDK version.
			return Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		private string GetUnityVersion()
		{
			string unityVersion = Application.unityVersion;
			// Keeps the first two number groups, so a value like 12.3.4 gives 12.3. The dot is
			// unescaped and matches any character, so 12-3 also matches.
			Match m = Regex.Match(unityVersion, @"\d+.\d+");
			if(m.Success){
				return m.Value;
			}
			else
			{
				ADLogger.Instance.E("[ADController] unmatch unity version format, " + unityVersion);
			}
			// A version that does not match is logged and later sent to Java as an empty string.
			return string.Empty;
		}

		private void LogSystemInfo()
		{
			ADLogger.Instance.I("[ADController] graphics multithreaded: " + SystemInfo.graphicsMultiThreaded.ToString());
		}

		/// <summary>
		/// Reached from Java through the proxy when a fetch finishes. The ad type picks the inner
		/// table and the response ID picks the listener. The entry is removed and the count lowered
		/// before the listener runs, so the count is already correct if the listener starts another
		/// fetch, and Update stops polling once nothing is pending. A response with no pending
		/// entry, such as one arriving after Deinit cleared the tables, is only logged.
		/// </summary>
		private void OnFetchADCompleted(AndroidJavaObject adTypeJavaObject, AndroidJavaObject adFetcherResponse)
		{
			ADType adType = (ADType)adTypeJavaObject.Call<int>("getValue");
			ADFetcherResponse response = ADFetcherResponse.CreateInstance(adFetcherResponse);
			long requestID = response.GetID();
			IFetchADListener listener = null;
			if (fetchADListeners[adType].TryGetValue(requestID, out listener))
			{
				fetchADListeners[adType].Remove(requestID);
				fetchADCount--;
				listener.OnFetchCompleted(response);
				return;
			}
			ADLogger.Instance.W("[ADController] OnFetchADCompleted(" + adType + ") no matching listener");
		}
		public string GetLanguage()
		{
			// Off Android, the fixed tag en-US is returned without calling Java.
			if (Application.platform == RuntimePlatform.Android)
			{
				return javaObject.Call<string>("getLanguage");
			}
			else
			{
				return "en-US";
			}
		}
	}
}
