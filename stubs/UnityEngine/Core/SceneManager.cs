// Stand-in for Unity's SceneManagement: scenes are files NAME.scene in the host's scenes folder; loads by index use
// the order in build.txt; a load replaces every object not kept by DontDestroyOnLoad, at the end of the frame
// (sync) or once the AsyncOperation reaches 0.9 and allowSceneActivation is set (async).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_name;
		internal int m_index;
		public string name { get { return m_name; } }
		public int buildIndex { get { return m_index; } }
		public string path { get { return m_name == null ? null : Path.Combine(Host.ScenesDir, m_name + ".scene"); } }
		// false while a load clears this scene's objects
		public bool isLoaded { get { return m_name != null && !SceneManager.s_clearing; } }
	}

	public static class SceneManager
	{
		sealed class LoadOp : AsyncOperation
		{
			public string name; public int index;
			public void Done() { isDone = true; }
			/// <summary>
			/// Progress rises by a fixed 0.3 a frame up to 0.9, with no real loading behind it.
			/// Only the first queued async load steps each frame (see StepAsync).
			/// </summary>
			public void Step() { if (progress < 0.9f) progress = Math.Min(0.9f, progress + 0.3f); }
		}

		static Scene s_active;
		internal static bool s_clearing;
		static readonly List<LoadOp> s_pending = new List<LoadOp>();
		static readonly List<LoadOp> s_async = new List<LoadOp>();

		internal static void Reset() { s_active = default(Scene); s_pending.Clear(); s_async.Clear(); }

		static List<string> BuildList()
		{
			var f = Path.Combine(Host.ScenesDir, "build.txt");
			return File.Exists(f) ? File.ReadAllLines(f).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToList() : new List<string>();
		}
		static string NameOf(int index)
		{
			var l = BuildList();
			return index >= 0 && index < l.Count ? l[index] : null;
		}

		public static Scene GetActiveScene() { return s_active; }

		public static void LoadScene(string sceneName) { s_pending.Add(new LoadOp { name = sceneName, index = -1 }); }
		public static void LoadScene(int sceneBuildIndex) { s_pending.Add(new LoadOp { name = NameOf(sceneBuildIndex), index = sceneBuildIndex }); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Async(new LoadOp { name = sceneName, index = -1 }); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Async(new LoadOp { name = NameOf(sceneBuildIndex), index = sceneBuildIndex }); }
		static AsyncOperation Async(LoadOp op) { s_async.Add(op); return op; }

		// each frame: async progress; a load that may activate becomes pending for the end of the frame
		internal static void StepAsync()
		{
			if (s_async.Count == 0) return;
			var op = s_async[0];
			op.Step();
			if (op.progress >= 0.9f && op.allowSceneActivation && !s_pending.Contains(op)) s_pending.Add(op);
		}

		internal static void ApplyPending()
		{
			while (s_pending.Count > 0)
			{
				var op = s_pending[0]; s_pending.RemoveAt(0);
				s_async.Remove(op);
				Load(op.name, op.index);
				op.Done();
				if (Host.QuitRequested) break;
			}
		}

		internal static void LoadNow(string name, int index) { Load(name, index); }

		static void Load(string name, int index)
		{
			if (index < 0 && name != null) index = BuildList().IndexOf(name);
			s_clearing = true;
			Host.ClearScene();
			s_clearing = false;
			s_active = new Scene { m_name = name ?? ("#" + index), m_index = index };
			Time.s_levelLoadTime = Time.time;
			var file = name == null ? null : Path.Combine(Host.ScenesDir, name + ".scene");
			// A scene name or index with no scene file gives an empty scene and a log line here,
			// where Unity logs an error and loads nothing for a scene that is not in the build
			// settings.
			if (file != null && File.Exists(file)) SceneFile.Load(file, File.ReadAllText(file));
			else Debug.Log("Scene '" + (name ?? ("#" + index)) + "' has no scene file: loaded an empty scene");
			AfterLoad(index);
		}

		internal static void LoadText(string name, string text)
		{
			s_clearing = true;
			Host.ClearScene();
			s_clearing = false;
			s_active = new Scene { m_name = name, m_index = BuildList().IndexOf(name) };
			Time.s_levelLoadTime = Time.time;
			SceneFile.Load(name, text);
			AfterLoad(s_active.m_index);
		}

		static void AfterLoad(int index)
		{
			foreach (var mb in Host.Behaviours(true)) Messages.Call(mb, "OnLevelWasLoaded", index);
		}
	}
}
