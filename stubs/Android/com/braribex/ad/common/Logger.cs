// Stand-in for the ad service's Java logger com.braribex.ad.common.Logger: the five levels go to the host's log
// through UnityEngine.Debug. Also the service's Java enum values (getValue) and its loopback-only HTTP GET.
using UnityEngine;

namespace com.braribex.ad.common
{
	public class Logger
	{
		static readonly Logger instance = new Logger();

		public static Logger getInstance()
		{
			return instance;
		}

		public void d(string text) { Debug.Log("[AD D] " + text); }
		public void v(string text) { Debug.Log("[AD V] " + text); }
		public void i(string text) { Debug.Log("[AD I] " + text); }
		public void w(string text) { Debug.LogWarning("[AD W] " + text); }
		public void e(string text) { Debug.LogError("[AD E] " + text); }
	}

	// A Java enum as the C# sees it: only getValue() is called.
	public class EnumValue
	{
		readonly string name;
		readonly int value;

		public EnumValue(string name, int value)
		{
			this.name = name;
			this.value = value;
		}

		public int getValue()
		{
			return value;
		}

		public override string ToString()
		{
			return name;
		}
	}

	// HTTP GET on loopback only (localhost, 127.x, ::1); any other host is refused without touching the network.
	public static class Loopback
	{
		static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = System.TimeSpan.FromSeconds(5) };

		public static bool IsLoopback(string url)
		{
			System.Uri uri;
			if (!System.Uri.TryCreate(url, System.UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
			{
				return false;
			}
			System.Net.IPAddress address;
			return uri.Host == "localhost" || (System.Net.IPAddress.TryParse(uri.Host.Trim('[', ']'), out address) && System.Net.IPAddress.IsLoopback(address));
		}

		// Returns the HTTP status, or -1 when not reached (with the reason in error).
		public static int Get(string url, out string error)
		{
			error = null;
			if (!IsLoopback(url))
			{
				error = "not a loopback http URL";
				return -1;
			}
			try
			{
				using (var response = client.GetAsync(url).GetAwaiter().GetResult())
				{
					return (int)response.StatusCode;
				}
			}
			catch (System.Exception e)
			{
				error = e.Message;
				return -1;
			}
		}
	}
}
