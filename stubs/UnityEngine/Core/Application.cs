// Stand-in for Unity's Application: platform answers Android, paths under --data, level loads go to the
// SceneManager stand-in, Quit ends the host's run, OpenURL logs.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static string unityVersion { get { return "5.6.0f1"; } }
		public static string dataPath { get { return Dir("data"); } }
		public static string persistentDataPath { get { return Dir("persistent"); } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static ThreadPriority backgroundLoadingPriority { get; set; }

		static string Dir(string name) { var d = Path.Combine(Host.DataDir, name); Directory.CreateDirectory(d); return d; }

		public static void Quit() { Host.RequestQuit(); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

		public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static AsyncOperation LoadLevelAsync(int index) { return SceneManagement.SceneManager.LoadSceneAsync(index); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return SceneManagement.SceneManager.LoadSceneAsync(levelName); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
}
