// Stand-in for the Tellemex stats service (Tellemex.UserStats): IsReady answers 0 (ready); each call is logged.
using System;

namespace Tellemex
{
	public static class UserStats
	{
		public static void IsReady(Action<int> readyHandler)
		{
			Core.Logger.Log("UserStats.IsReady() -> 0");
			readyHandler(0);
		}
	}
}
