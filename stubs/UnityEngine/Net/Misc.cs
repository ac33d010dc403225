// Stand-in for Unity's ThreadPriority (Application.backgroundLoadingPriority), UnityEngine.Caching (the asset
// bundle cache: always ready) and AOT.MonoPInvokeCallbackAttribute (a marker for IL2CPP; nothing to do here).
using System;

namespace UnityEngine
{
	public enum ThreadPriority
	{
		Low = 0
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}
}

namespace AOT
{
	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type)
		{
		}
	}
}
