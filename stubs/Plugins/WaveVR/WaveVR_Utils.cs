// Stand-in for the Wave VR SDK's event hub (WaveVR_Utils.Event) and device type (wvr.WVR_DeviceType):
// listeners per event name, called with the event's arguments. Events come from the host's input
// file: `wvr EVENT ARG...` sends EVENT with each ARG as a bool (true/false), an int, or a string;
// e.g. `wvr DEVICE_CONNECTED right true` gives args {"right", true}.
using System.Collections.Generic;
using System.Globalization;

namespace wvr
{
	public enum WVR_DeviceType
	{
	}
}

public static class WaveVR_Utils
{
	public const string DEVICE_CONNECTED = "DEVICE_CONNECTED";

	public static class Event
	{
		public delegate void Handler(params object[] args);

		static readonly Dictionary<string, Handler> handlers = new Dictionary<string, Handler>();

		public static void Listen(string eventName, Handler handler)
		{
			Handler current;
			handlers.TryGetValue(eventName, out current);
			handlers[eventName] = current + handler;
		}

		public static void Remove(string eventName, Handler handler)
		{
			Handler current;
			if (handlers.TryGetValue(eventName, out current))
				handlers[eventName] = current - handler;
		}

		internal static void Send(string eventName, object[] args)
		{
			Handler current;
			if (handlers.TryGetValue(eventName, out current) && current != null)
				current(args);
		}
	}
}

namespace wvr
{
	/// <summary>Host hook (not part of the SDK) for the input file's `wvr ...` lines.</summary>
	public static class HostInputHook
	{
		public static bool OnInputEvent(string[] words)
		{
			if (words.Length < 2 || words[0] != "wvr")
				return false;
			object[] args = new object[words.Length - 2];
			for (int i = 2; i < words.Length; i++)
			{
				bool b;
				int n;
				if (bool.TryParse(words[i], out b))
					args[i - 2] = b;
				else if (int.TryParse(words[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
					args[i - 2] = n;
				else
					args[i - 2] = words[i];
			}
			WaveVR_Utils.Event.Send(words[1], args);
			return true;
		}
	}
}
