// Stand-in for Unity's Time: a fixed, repeatable clock advanced by the frame loop (1/60 s a frame times timeScale;
// the unscaled clock advances by 1/60 s a frame, never by the wall clock).
namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 1f / 60f;
		static float s_timeScale = 1f;
		public static float time { get; internal set; }
		static float s_delta;
		public static float deltaTime { get { return s_inFixed ? fixedDeltaTime : s_delta; } internal set { s_delta = value; } }
		internal static float unscaledTime;
		internal static float unscaledDeltaTime;
		internal static float fixedTime;
		internal static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - s_levelLoadTime; } }
		public static int frameCount { get; internal set; }
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = value < 0f ? 0f : value; } }
		internal static float s_levelLoadTime;
		internal static bool s_inFixed;

		internal static void Reset()
		{
			s_timeScale = 1f; time = deltaTime = unscaledTime = unscaledDeltaTime = fixedTime = realtimeSinceStartup = 0f;
			fixedDeltaTime = 0.02f; frameCount = 0; s_levelLoadTime = 0f; s_inFixed = false;
		}
	}
}
