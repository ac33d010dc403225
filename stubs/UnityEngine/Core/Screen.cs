// Stand-in for Unity's Screen (size from --screen, default 960x640) and SystemInfo (fixed answers for a
// stand-in device).
namespace UnityEngine
{
	public static class Screen
	{
		internal static int s_width = 960, s_height = 640;
		public static int width { get { return s_width; } }
		public static int height { get { return s_height; } }
		public static bool fullScreen { get; set; } = true;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static void SetResolution(int width, int height, bool fullscreen) { s_width = width; s_height = height; fullScreen = fullscreen; }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	public static class SystemInfo
	{
		/// <summary>
		/// These are fixed strings, unlike Unity, which reports the device it is running on.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "stand-in-device-0001"; } }
		public static string deviceModel { get { return "StandIn Device"; } }
		public static string operatingSystem { get { return "Android OS 7.1.2 / API-25"; } }
		public static bool graphicsMultiThreaded { get { return false; } }
		public static bool supportsImageEffects { get { return true; } }
	}
}
