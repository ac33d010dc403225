// Stand-in for the Tellemex SDK logger (Tellemex.Core.Logger): writes to the Unity log with a "[Tellemex]" prefix.
using UnityEngine;

namespace Tellemex.Core
{
	public static class Logger
	{
		public static void Log(string message)
		{
			Debug.Log("[Tellemex] " + message);
		}
	}
}
